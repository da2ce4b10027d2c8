/*
 * Drives the runner character. Each frame it sets horizontal speed from distance travelled, clamps
 * it, checks for failure, and linecasts to groundPoint to set the grounded flag and choose
 * footstep clips and the camera state for the ground layer. FixedUpdate drains health while
 * noBandAid is set, and obstacle hits cost more. charJump and charSlide read the static grounded
 * and sndjump flags that Update and charJump maintain. Start must run first, because it fetches
 * the body, the animator and GameUI.
 */
using System;
using UnityEngine;

public class charscript : MonoBehaviour
{
	public static charscript script
	{
		get;
		set;
	}

	public static Rigidbody2D Body
	{
		get
		{
			return body;
		}
	}

	private void Start()
	{
		this.defaultPos = base.transform.position.y;
		charscript.script = this;
		// Later code indexes this array from 0 to 7, so the object needs at least eight
		// AudioSources, in that component order.
		this.step = base.GetComponents<AudioSource>();
		// Any exception here, such as on a platform without the plugin, is swallowed; the vibrate
		// call is wrapped the same way, so failure only loses vibration.
		try
		{
			this.jc = new AndroidJavaClass("com.hash.unityvibration.UnityVibration");
			this.jc.CallStatic("init", new object[]
			{
				new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")
			});
		}
		catch (Exception)
		{
		}
		this.drained = true;
		this.doublejump = false;
		this.jumpojump = false;
		// Health starts at 95, below the cap of 100 that Update enforces.
		this.health = 95f;
		this.velocityValinc = false;
		this.velocityVal = 0f;
		this.shield = (this.speedRun = true);
		charscript.sndjump = false;
		this.doublescore = false;
		// Layer indices become single-bit masks, which Update adds together so the linecast tests
		// both layers.
		this.p1 = 1 << LayerMask.NameToLayer("ground");
		this.p2 = 1 << LayerMask.NameToLayer("2ndbase");
		this.noBandAid = true;
		// These are the first two CircleCollider2D components in component order.
		this.collider = base.GetComponents<CircleCollider2D>()[0];
		this.collider2 = base.GetComponents<CircleCollider2D>()[1];
		charscript.grounded = true;
		this.animator = base.GetComponent<Animator>();
		charscript.body = base.GetComponent<Rigidbody2D>();
		charscript.slide = (charscript.slide2 = false);
		this.GameUI = GameObject.Find("Canvas").GetComponent<GameUIController>();
	}

	public void magnetDisable()
	{
		this.charAnim.gameObject.SetActive(false);
	}

	public void magnetEnable()
	{
		this.charAnim.gameObject.SetActive(true);
	}

	public void stepSound1()
	{
		if (playerinfo.data.efx)
		{
			this.step[0].Play();
		}
	}

	public void powercatchSound()
	{
		if (playerinfo.data.efx)
		{
			this.step[2].Play();
		}
	}

	public void EnergycatchSound(int vol)
	{
		if (playerinfo.data.efx)
		{
			// The float division keeps fractions of the int: vol 2 gives 3 × 0.2 = 0.6.
			this.step[4].volume = 3f * (vol / 10f);
			this.step[4].Play();
		}
	}

	public void obshitedSound()
	{
		if (playerinfo.data.efx)
		{
			this.step[3].Play();
		}
	}

	public void stepSound2()
	{
		if (playerinfo.data.efx)
		{
			this.step[1].Play();
		}
	}

	public void slideSound()
	{
		if (playerinfo.data.efx)
		{
		}
	}

	public void slideSoundStop()
	{
		if (playerinfo.data.efx)
		{
		}
	}

	public void swipesound()
	{
		if (playerinfo.data.efx)
		{
			this.step[6].Play();
		}
	}

	public void jumpsound()
	{
		if (playerinfo.data.efx)
		{
			this.step[5].Play();
		}
	}

	public void slidesound()
	{
		if (playerinfo.data.efx)
		{
			this.step[7].Play();
		}
	}

	private void FixedUpdate()
	{
		if (this.noBandAid)
		{
			// The drain is applied once per physics step, so health lost per second depends on the
			// fixed timestep.
			this.health -= charscript.runFriction;
		}
	}

	public void generatehealth()
	{
		this.health = 100f;
	}

	private void Update()
	{
		// Base speed grows with distance: a distance of 90 gives 0.9 + 1 = 1.9.
		this.curvel = 0.9f + mainfile.MainFile.distance / 90f;
		if (this.velocityValinc)
		{
			charscript.body.velocity = new Vector2(this.curvel + this.velocityVal, charscript.body.velocity.y);
		}
		else
		{
			charscript.body.velocity = new Vector2(this.curvel, charscript.body.velocity.y);
		}
		// Health at or below 0, or a fall below y = −5, sets levelfailed; the two cases pass
		// different flags to savemescreen. Health is capped at 100 only when neither failure
		// applies.
		if (this.health <= 0f)
		{
			mainfile.MainFile.levelfailed = true;
			this.GameUI.savemescreen(true);
		}
		else if (base.transform.position.y < -5f)
		{
			mainfile.MainFile.levelfailed = true;
			this.GameUI.savemescreen(false);
		}
		else if (this.health > 100f)
		{
			this.health = 100f;
		}
		// This clamp overrides the speed set above; a distance of 360 gives a curvel of 4.9, which
		// is cut to 4.
		charscript.body.velocity = new Vector2(Mathf.Clamp(charscript.body.velocity.x, 0f, 4f), charscript.body.velocity.y);
		// With x velocity held between 0 and 4, the animation speed ranges from 1 to 1.5.
		this.animator.speed = 1f + 1f * (charscript.body.velocity.x / 8f);
		mainfile.MainFile.distanceAdder = charscript.body.velocity.x / 2000f;
		this.hit = Physics2D.Linecast(base.transform.position, this.groundPoint.position, this.p2 + this.p1);
		if (this.hit)
		{
			this.drained = true;
			// Ground counts only when vertical speed is below 0.1, so a rising jump that crosses a
			// ground layer keeps the previous grounded value.
			if (charscript.body.velocity.y < 0.1f)
			{
				charscript.grounded = true;
				// On 2ndbase ground, scndbase is false and stepAudio clips 2 and 3 are used; on
				// other ground, scndbase is true and clips 0 and 1 are used. stepAudio therefore
				// needs four entries.
				if (this.hit.collider.gameObject.layer == LayerMask.NameToLayer("2ndbase"))
				{
					this.scndbase = false;
					this.camera.GetComponent<Animator>().SetBool("short", true);
					this.step[0].clip = this.stepAudio[2];
					this.step[1].clip = this.stepAudio[3];
					return;
				}
				this.scndbase = true;
				this.camera.GetComponent<Animator>().SetBool("short", false);
				this.step[1].clip = this.stepAudio[0];
				this.step[0].clip = this.stepAudio[1];
				return;
			}
		}
		else
		{
			charscript.grounded = false;
		}
	}

	public void charJump()
	{
		if (charscript.grounded)
		{
			this.animator.SetTrigger("jump");
			charscript.body.velocity = new Vector2(charscript.body.velocity.x, 0f);
			// The forward high jump happens only when jumpojump is set and the last ground was not
			// 2ndbase.
			if (this.jumpojump && this.scndbase)
			{
				charscript.body.AddForce(new Vector2(200f, 820f));
				this.swipesound();
			}
			else
			{
				charscript.body.AddForce(Vector2.up * 700f);
			}
			// Setting this flag allows a single air jump, which the branch below consumes.
			charscript.sndjump = true;
			return;
		}
		// The air jump requires health above 60 unless doublejump is set.
		if (charscript.sndjump && (this.health > 60f || this.doublejump))
		{
			this.animator.SetTrigger("jump");
			charscript.body.velocity = new Vector2(charscript.body.velocity.x, 0f);
			charscript.body.AddForce(Vector2.up * 550f);
			charscript.sndjump = false;
		}
	}

	public void charSlide()
	{
		if (charscript.grounded)
		{
			if (charscript.slide)
			{
				charscript.slide2 = true;
			}
			else
			{
				this.animator.SetTrigger("slide");
				charscript.slide = true;
			}
			this.slidesound();
			return;
		}
		// When airborne, the slide shrinks the collider radius and pushes the character down.
		this.collider.radius = 0.26f;
		this.animator.SetTrigger("jumpslide");
		charscript.body.AddForce(Vector2.down * 600f);
		this.swipesound();
	}

	public void shieldSet(bool val)
	{
		// SetBool runs only when val is true, so this method never clears the shield bool; passing
		// false just deactivates the object.
		this.charAnim.gameObject.SetActive(val);
		if (val)
		{
			this.charAnim.SetBool("shield", val);
			if (val)
			{
				this.charAnim.SetTrigger("shieldset");
			}
		}
	}

	public void magnetSet(bool val)
	{
		this.charAnim.gameObject.SetActive(val);
		if (val)
		{
			this.charAnim.SetBool("magnet", val);
			if (val)
			{
				this.charAnim.SetTrigger("magnetset");
			}
		}
	}

	private void OnCollisionStay2D(Collision2D coll)
	{
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("powerups"))
		{
			// A powerup must have a first child with a PWRcollectable somewhere below it; the
			// powerup is destroyed after react runs.
			other.gameObject.transform.GetChild(0).gameObject.GetComponentInChildren<PWRcollectable>().react();
			UnityEngine.Object.Destroy(other.gameObject);
		}
		if (other.gameObject.layer == LayerMask.NameToLayer("cliffdetect"))
		{
			mainfile.MainFile.levelfailed = true;
			this.GameUI.savemescreen(false);
		}
		// Damage applies only while both shield and drained are true. drained is cleared here and
		// set again when Update's linecast hits ground, which limits hits to one per landing.
		if (other.gameObject.layer == LayerMask.NameToLayer("obstacles") && this.shield && this.drained)
		{
			this.obshitedSound();
			this.drained = false;
			charscript.grounded = false;
			// Ignoring the steady drain, starting at 95, the fifth hit leaves 95 − 105 = −10,
			// which triggers failure.
			this.health -= 21f;
			playerinfo.obstaclehit++;
			this.GameUI.obshitoccured();
			charscript.body.velocity = new Vector2(charscript.body.velocity.x, 0f);
			charscript.body.AddForce(Vector2.up * 450f);
			if (playerinfo.data.vibration)
			{
				try
				{
					this.jc.CallStatic("vibrate", new object[]
					{
						300
					});
				}
				catch (Exception)
				{
				}
			}
			this.animator.SetTrigger("deformjump");
		}
	}

	private AudioSource[] step = new AudioSource[8];

	public AudioClip[] stepAudio = new AudioClip[4];

	public float defaultPos;

	public float health;

	public float curvel;

	public static float runFriction;

	private bool scndbase;

	private Vector2 beg;

	private Vector2 delta;

	public static bool jumpActive;

	public GameObject camera;

	public bool shield;

	public bool doublescore;

	public bool speedRun;

	public bool noBandAid;

	public bool doublejump;

	public bool velocityValinc;

	public bool setup;

	public bool drained;

	public bool jumpojump;

	public static bool sndjump;

	public static bool slide;

	public static bool slide2;

	public CircleCollider2D collider;

	public CircleCollider2D collider2;

	private Animator animator;

	private static Rigidbody2D body;

	public static bool grounded;

	private RaycastHit2D hit;

	public Transform groundPoint;

	public Transform obstaclehitpoint;

	private int p1;

	private int p2;

	public GameObject magnet;

	private GameUIController GameUI;

	public float velocityVal;

	public Animator charAnim;

	private AndroidJavaClass jc;
}
