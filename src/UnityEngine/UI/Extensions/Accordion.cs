/*
 * Accordion settings: a transition mode, instant or tweened, and its duration, exposed through
 * properties over serialized fields.
 */
namespace UnityEngine.UI.Extensions
{
	[RequireComponent(typeof(VerticalLayoutGroup), typeof(ContentSizeFitter), typeof(ToggleGroup))]
	[AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
	public class Accordion : MonoBehaviour
	{
		public enum Transition
		{
			Instant,
			Tween
		}

		[SerializeField]
		Transition m_Transition;

		/// <summary>
		/// Seconds, defaulting to 0.3; the properties store values without range checks.
		/// </summary>
		[SerializeField]
		float m_TransitionDuration = 0.3f;


		public Transition transition
		{
			get { return m_Transition; }
			set { m_Transition = value; }
		}

		public float transitionDuration
		{
			get { return m_TransitionDuration; }
			set { m_TransitionDuration = value; }
		}

	}
}
