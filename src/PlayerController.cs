/*
 * Drives the player character: it reads keyboard and on-screen input each frame, moves and mirrors
 * the sprite, and handles jumping, shooting, damage, death and coin pickup. Awake publishes the
 * instance through playerControl and reads the chosen character index, and Start and every
 * animation, sprite or sound choice branch on that index. Input comes either from A/D keys polled
 * in Update or from Move/StopMove, which set flags that Update reads until they are cleared. Jump
 * counts presses against a two-jump limit that landing or a timer resets, and the two hurt
 * handlers share isSafe and the static life counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Character index 0, 1 or 2, read from the saved "player" preference; any other value matches
    /// none of the branches, so no character-specific animation, sprite or sound is chosen.
    /// </summary>
    public static int whichPlayer;

	/// <summary>
	/// Set in Awake so other scripts can reach the current player without a scene lookup; a later
	/// instance replaces it.
	/// </summary>
	public static PlayerController playerControl;

	public Animator anim;
	public Rigidbody2D rb;
	public SpriteRenderer spr;
	public Sprite jumpSprite0;
    public Sprite jumpSprite1;
	public Sprite jumpSprite2;

	/// <summary>
	/// Origin of the small ground-check circle tested in Update.
	/// </summary>
	public Transform checkGroundPos;

	/// <summary>
	/// Static, so all instances share it, and each Awake resets it to 3. The hurt handlers
	/// decrement it and hide one heart per step.
	/// </summary>
	public static int life;
	private bool isGround;
	private bool isFlip;
	private bool moveRight;
	private bool moveLeft;

	/// <summary>
	/// Jumps used since the last reset; Jump acts only while it is below 2.
	/// </summary>
	private int jumpCount;
	/// <summary>
	/// True for 1.5 s after a hit, set by the hurt handlers and cleared by CanDieAgain; monster
	/// hits during that window are ignored.
	/// </summary>
	private bool isSafe;
	/// <summary>
	/// Set when life reaches zero; after that Update, Shoot, Jump, Move and StopMove do nothing.
	/// Nothing in this class clears it.
	/// </summary>
	private bool isDie;

	void Awake()
	{
		playerControl = this;
		life = 3;
        whichPlayer = PlayerPrefs.GetInt("player");
	}

	void Start () 
	{
		if (whichPlayer == 0)
        {
            anim.Play("Idle1");
        }
        else if (whichPlayer == 1)
        {
            anim.Play("Idle2");
        }
        else if (whichPlayer == 2)
        {
            anim.Play("Idle3");
        }
	}

	// Update is called once per frame
	void Update () 
	{
		if (!isDie)
		{
			// Circle of radius 0.1 at checkGroundPos, tested against the Ground layer only; any
			// overlap counts as grounded.
			isGround = Physics2D.OverlapCircle(checkGroundPos.position,0.1f, LayerMask.GetMask("Ground"));

			// A disabled animator means OnAir has run, so touching ground with it off restores
			// animation and grants two fresh jumps. Landing while the animator is still on leaves
			// jumpCount to the WaitForJump timer.
			if (isGround && anim.enabled==false)
			{
				jumpCount = 0;
				anim.enabled = true;
			}

			//flip to left
			if (!isFlip)
			{	
				// Only a key press that changes the facing flips it, so pressing A repeatedly
				// rotates the pooled bullets just once.
				if (Input.GetKeyDown(KeyCode.A))
				{
					isFlip = true;
					ObjectPooling.pooledObj.Rotate ();
				}
			}

			//flip to right
			else if (isFlip)
			{
				if (Input.GetKeyDown(KeyCode.D))
				{
					isFlip = false;
					ObjectPooling.pooledObj.Rotate ();
				}
			}


			//move right
			if (moveRight || Input.GetKey(KeyCode.D))
			{
                // The walk clip plays only on the ground, so an airborne jump sprite or clip is
                // not overwritten.
                if (isGround)
				{
                    if (whichPlayer == 0)
                    {
                        anim.Play("Move1");
                    }
                    else if (whichPlayer == 1)
                    {
                         anim.Play("Move2");
                    }
                     else if (whichPlayer == 2)
                    {
                         anim.Play("Move3");
                    }
                   
                
				}
				// 4.5 units per second, independent of frame rate; at 60 fps each frame moves
				// 0.075 units.
				transform.position += transform.right * 4.5f * Time.deltaTime;
				// Positive x scale faces right; the scale is 2 on every axis and is mirrored on x
				// when moving left.
				transform.localScale = new Vector3 (2, 2, 2);
			}

			//move left
			if (moveLeft || Input.GetKey(KeyCode.A))
			{
                 if (isGround)
				{
                    if (whichPlayer == 0)
                    {
                        anim.Play("Move1");
                    }
                    else if (whichPlayer == 1)
                    {
                        anim.Play("Move2");
                    }
                    else if (whichPlayer == 2)
                    {
                        anim.Play("Move3");
                    }
				}
				// With A and D held together both steps apply and cancel out, and the left-facing
				// scale, set last, wins.
				transform.position += -(transform.right * 4.5f * Time.deltaTime);
				transform.localScale = new Vector3 (-2, 2, 2);
			}
		}
       
       
        
    }

	/// <summary>
	/// Stops the animator so a still jump sprite for the chosen character shows; Update and Jump
	/// treat the disabled animator as the airborne state.
	/// </summary>
	public void OnAir()
	{
		anim.enabled = false;
        if (whichPlayer == 0)
        {
            spr.sprite = jumpSprite0;
        }
         else if (whichPlayer == 1)
        {
            spr.sprite = jumpSprite1;
        }
        else if (whichPlayer == 2)
        {
            spr.sprite = jumpSprite2;
        }
	}

	/// <summary>
	/// Started on the second jump; it clears the count 3 s later even if the player never lands.
	/// </summary>
	IEnumerator WaitForJump()
	{
		yield return new WaitForSeconds (3);
		jumpCount = 0;
	}

	/// <summary>
	/// Plays the character's shot sound (effect 7, 8 or 9 for index 0, 1 or 2) before asking the
	/// pool for a bullet, so the sound plays even when no bullet is free.
	/// </summary>
	public void Shoot()
	{
        if (!isDie)
        {
            if (whichPlayer == 0)
            {
                AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[7]);
            }
            else if (whichPlayer == 1)
            {
                AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[8]);
            }
            else if (whichPlayer == 2)
            {
                AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[9]);
            }
            GameObject obj = ObjectPooling.pooledObj.GetPooledObject();
            // A null result means the pool had no object to give, so nothing is fired.
            if (obj == null)
                return;
            // The spawn point comes from the Bullet singleton's bulletPos, not from this
            // transform.
            obj.transform.position = Bullet._bullet.bulletPos.position;
            obj.SetActive(true);
        }
		
	}

	public void Jump()
	{
       
        // Trace from standing: the first press makes jumpCount 1 and takes the animator-on branch
        // with upward speed 12. A second press after OnAir makes it 2, starts WaitForJump and
        // takes the animator-off branch with speed 11. A third press is refused until a reset.
        if (!isDie&&jumpCount < 2)
        {
            
            jumpCount += 1;
            
            if (jumpCount == 2)
                StartCoroutine (WaitForJump ());

            // Animator off means the player is airborne after OnAir; it is turned back on here so
            // the jump clip can play.
            if (anim.enabled == false)
            {
                if (whichPlayer == 0)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[13]);
                }
                else if (whichPlayer == 1)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[14]);
                }
                else if (whichPlayer == 2)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[15]);
                }
                anim.enabled = true;
                // Only the vertical speed is replaced; the horizontal velocity is kept.
                rb.velocity = new Vector3(rb.velocity.x, 11, 0);
                if (whichPlayer == 0)
                {
                    anim.Play("Jump1");
                }
                if (whichPlayer == 1)
                {
                    anim.Play("Jump2");
                }
                if (whichPlayer == 2)
                {
                    anim.Play("Jump3");
                }

            } else {
                 if (whichPlayer == 0)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[13]);
                }
                else if (whichPlayer == 1)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[14]);
                }
                else if (whichPlayer == 2)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[15]);
                }
                if (whichPlayer == 0)
                {
                    anim.Play("Jump1");
                }
                if (whichPlayer == 1)
                {
                    anim.Play("Jump2");
                }
                if (whichPlayer == 2)
                {
                    anim.Play("Jump3");
                }
                rb.velocity = new Vector3(rb.velocity.x, 12, 0);
            }
                
        }
		
	}

	//move
	public void Move(int dir)
	{
		// dir 0 means right and 1 means left; any other value does nothing. The flag stays set
		// until StopMove is called with the same dir, so each press must be paired with a release
		// for movement to end.
		if (!isDie)
		{
			//move to right
			if (dir == 0)
			{
				isFlip = false;
				ObjectPooling.pooledObj.Rotate ();
                moveRight = true;
			}
			//move to left
			else if (dir == 1)
			{
				isFlip = true;
				ObjectPooling.pooledObj.Rotate ();
				moveLeft = true;

			}
		}
		
	}

	//stopMove
	public void StopMove(int dir)
	{
		// Clears only the flag for the given direction; after death the flags stay as they are,
		// but Update ignores them then.
		if (!isDie)
		{
			//move to right
			if (dir == 0)
				moveRight = false;
			//move to left
			else if (dir == 1)
				moveLeft = false;
		}
		
	}

	/// <summary>
	/// Solid contacts: monsters hurt the player and coins are collected. Coins are handled only
	/// here, not in the trigger handler.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col)
	{
        if (col.gameObject.tag == "monster")
        {
            // Life steps 3→2→1→0 hide heart3, heart2 and heart1 in turn; at 0 the death sound,
            // death clip and a knockback play. Hits after death take life below zero, match no
            // branch, and only trigger the hurt effect.
            if (!isSafe)
            {
                GameManager.gameMan.effectAnim.Play("Hurt");
                isSafe = true;
                life--;
                if (life == 2)
                {
                    if (whichPlayer == 0)
                    {
                        AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[10]);
                    }
                    else if (whichPlayer == 1)
                    {
                        AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[11]);
                    }
                    else if (whichPlayer == 2)
                    {
                        AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[12]);
                    }
                    UIManager.uimanager.heart3.gameObject.SetActive(false);
                }
                else if (life == 1)
                {
                    if (whichPlayer == 0)
                    {
                        AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[10]);
                    }
                    else if (whichPlayer == 1)
                    {
                        AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[11]);
                    }
                    else if (whichPlayer == 2)
                    {
                        AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[12]);
                    }
                    UIManager.uimanager.heart2.gameObject.SetActive(false);
                }
                else if (life == 0)
                {
                    if (whichPlayer == 0)
                    {
                        AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[4]);
                    }
                    else if (whichPlayer == 1)
                    {
                        AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[5]);
                    }
                    else if (whichPlayer == 2)
                    {
                        AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[6]);
                    }
                    isDie = true;
                    UIManager.uimanager.heart1.gameObject.SetActive(false);
                    if (whichPlayer == 0)
                    {
                        anim.Play("Die1");
                    }
                    else if (whichPlayer == 1)
                    {
                        anim.Play("Die2");
                    }
                    else if (whichPlayer == 2)
                    {
                        anim.Play("Die3");
                    }

                    // Knockback: the x speed equals the current x scale (2 facing right, -2 facing
                    // left), with 7.5 upward.
                    rb.velocity = new Vector3(transform.localScale.x, 7.5f, 0);
                
                } 
                // Runs on every accepted hit, the fatal one included, so isSafe returns to false
                // after 1.5 s.
                StartCoroutine(CanDieAgain());

            }
        } else if (col.gameObject.tag == "coin") {
            AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[1]);
			col.gameObject.SetActive (false);
			// Gold is written straight to PlayerPrefs, so the count persists, and the label is
			// read back from the saved value.
			PlayerPrefs.SetInt ("gold", PlayerPrefs.GetInt ("gold") + 1);
			UIManager.uimanager.gold.text = PlayerPrefs.GetInt ("gold").ToString();
		}

		
	}

	/// <summary>
	/// Same damage sequence as OnCollisionEnter2D, for monsters that use trigger colliders.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "monster" && !isSafe)
		{
            GameManager.gameMan.effectAnim.Play("Hurt");
			isSafe = true;
			life --;
			if (life == 2)
			{
                if (whichPlayer == 0)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[10]);
                }
                else if (whichPlayer == 1)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[11]);
                }
                else if (whichPlayer == 2)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[12]);
                }
				UIManager.uimanager.heart3.gameObject.SetActive (false);
			}
			else if (life == 1)
			{
                if (whichPlayer == 0)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[10]);
                }
                else if (whichPlayer == 1)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[11]);
                }
                else if (whichPlayer == 2)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[12]);
                }
                UIManager.uimanager.heart2.gameObject.SetActive (false);
            }
			else if (life == 0)
			{
                if (whichPlayer == 0)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[4]);
                }
                else if (whichPlayer == 1)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[5]);
                }
                else if (whichPlayer == 2)
                {
                    AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[6]);
                }
				isDie = true;
				UIManager.uimanager.heart1.gameObject.SetActive (false);
                if (whichPlayer == 0)
                {
                    anim.Play("Die1");
                }
                else if (whichPlayer == 1)
                {
                    anim.Play("Die2");
                }
                else if (whichPlayer == 2)
                {
                    anim.Play("Die3");
                }
				rb.velocity = new Vector3 (transform.localScale.x, 7.5f, 0);
			} 
            StartCoroutine(CanDieAgain());
            
		} 
       


	}

	IEnumerator CanDieAgain()
	{
		yield return new WaitForSeconds (1.5f);
		isSafe = false;
	}

	/// <summary>
	/// Forwards to GameManager.gameMan.GameOver; this class never calls it itself.
	/// </summary>
	public void GameOver()
	{
		GameManager.gameMan.GameOver ();
	}


}
