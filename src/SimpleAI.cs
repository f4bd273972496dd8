/*
 * Drives a NavMesh zombie from LateUpdate: on pause or game over it halts and idles, otherwise it
 * raycasts toward the player and, when the first hit is tagged Player, chases within MoveDistance
 * or attacks within AttackDistance, draining GameManager.MAX_HEALTH. death disables the collider,
 * plays the death clip and sets the shared stopraycastbool; while that clip runs LateUpdate keeps
 * the agent stopped and skips sensing. Hit sounds are limited by two flags that Invoke re-arms
 * after 1.2 s.
 */
using UnityEngine;

public class SimpleAI : MonoBehaviour 
{
    private NavMeshAgent My_NMA;
    private Transform MyTransform;

    private RaycastHit MyHit;
    private Ray MyRay;

    public GameObject Player;
    public bool SeePlayer;
    private Vector3 PlayerPosition;
    private Vector3 PlayerDirection;
    private float PlayerDistance;
    private float PlayerAngle;
    public AnimationClip moveAnim;
    public AnimationClip attackAnim;
    public AnimationClip idleAnim;
    public AnimationClip idleAnim2;
    public AnimationClip deathAnim;

    public AudioClip zombiehit;
    public AudioClip playergethit;
    public AudioClip deathsound;

    public float AttackDistance = 3f;
    public float MoveDistance = 18f;
    public float SeeAngle = 45f;
    public float AttackAngle = 15f;
    public float RotationSpeed = 10f;
	/// <summary>
	/// Gates the zombie hit sound; cleared when it plays and set again 1.2 s later by
	/// ToStopPlayerSound.
	/// </summary>
	private bool playerHit = true;
	private bool playergethitbool = false;

    private bool playanim;
    /// <summary>
    /// Static, so all zombies share one value: any zombie's death sets it and any zombie's Start
    /// clears it.
    /// </summary>
    public static bool stopraycastbool = false;

    private Animation anim;
    private AudioSource audio;

    void Awake()
    {
        My_NMA = GetComponent<NavMeshAgent>();
        My_NMA.stoppingDistance = 2.8f;
        MyTransform = transform;
        // Looks the player up by tag, replacing whatever was assigned in the Inspector.
        Player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animation>();
        audio = GetComponent<AudioSource>();
    }

    // Use this for initialization
    void Start() 
    {
        stopraycastbool = false;
        playerHit = true;
        playergethitbool = false;
        playanim = true;
	}
	
    void LateUpdate()
    {
        // Pause or game over halts the agent and plays idleAnim2 unless the death clip is running;
        // setting playanim false then blocks the chase and attack branch below.
        if (GameManager.isPause || GameManager.GameOver)
        {
            My_NMA.Stop();
            if (!anim.IsPlaying(deathAnim.name))
            {
                anim.Play(idleAnim2.name, PlayMode.StopAll);
            }
            playanim = false;
        }
        else
        {
            anim.Stop(idleAnim2.name);
            playanim = true;
        }
        // While the death clip runs the agent is held stopped and no raycast or movement happens.
        if (anim.IsPlaying(deathAnim.name) == true)
        {
            My_NMA.Stop();
        }
        else
        {
            PlayerPosition = Player.transform.position;
            PlayerDirection = PlayerPosition - MyTransform.position;
            PlayerDistance = Vector3.Distance(PlayerPosition, MyTransform.position);
            PlayerAngle = Vector3.Angle(PlayerDirection, MyTransform.forward);

            //Ray
            // Cast from .7 above the pivot; the zombie acts only when the first collider hit is
            // tagged "Player", so walls block sight.
            if (Physics.Raycast(transform.position + new Vector3(0, .7f, 0), PlayerDirection, out MyHit))
            {
                //Calculate hit point
                Vector3 i = MyHit.point - transform.position;
                // The reflected vector only feeds the green debug ray shown in the Scene view and
                // does not affect behavior.
                Vector3 r = Vector3.Reflect(i, MyHit.normal);
                
                Debug.DrawLine(transform.position, MyHit.point, Color.red);
                Debug.DrawRay(MyHit.point, r, Color.green);

                if (MyHit.collider.tag == "Player" && playanim == true)
                {
                    // The zombie chases between AttackDistance and MoveDistance and attacks within
                    // AttackDistance, just beyond the agent's 2.8 stopping distance. At exactly
                    // AttackDistance neither branch runs.
                    if (PlayerDistance > AttackDistance && PlayerDistance < MoveDistance)
                    {
                        // Lerp by RotationSpeed * deltaTime: at 10 and 60 fps the zombie turns
                        // about 17% of the remaining angle per frame.
                        MyTransform.rotation = Quaternion.Lerp(MyTransform.rotation, Quaternion.LookRotation(PlayerPosition - MyTransform.position), RotationSpeed * Time.deltaTime);

                        if (!anim.IsPlaying(deathAnim.name))
                        {
                            anim.Play(moveAnim.name, PlayMode.StopAll);
                        }
                        // The destination is refreshed every frame in range, so the agent follows
                        // a moving player.
                        My_NMA.SetDestination(PlayerPosition);
                    }
                    else if (PlayerDistance < AttackDistance)
                    {
                        // Same yaw-only turn as RotateTowardsPlayer: slerp toward the player, then
                        // zero pitch and roll.
                        MyTransform.rotation = Quaternion.Slerp(MyTransform.rotation, Quaternion.LookRotation(Player.transform.position - MyTransform.position), Time.deltaTime * 9);
                        MyTransform.eulerAngles = new Vector3(0, MyTransform.eulerAngles.y, 0);
						
						if (GameManager.isPause)
						{
							anim.Play(idleAnim2.name, PlayMode.StopAll);
						}
						else
						{
							anim.Stop(idleAnim2.name);
							// Runs every frame in range; damage is 2 per second at any frame rate.
							attack();

                            if (GameManager.isPause)
                            {
                                anim.Play(idleAnim2.name, PlayMode.StopAll);
                            }
						}

                        // Both clips play together on the first attack frame; each flag is
                        // re-armed by an Invoke 1.2 s later, so they repeat at most about every
                        // 1.2 s while the zombie stays in range.
                        if (playerHit == true)
                        {
                            AudioSource.PlayClipAtPoint(zombiehit, transform.position);
                            playerHit = false;
                            playergethitbool = true;
                            Invoke("ToStopPlayerSound",1.2f);
                        }

                        if (playergethitbool == true)
                        {
                            AudioSource.PlayClipAtPoint(playergethit, transform.position);
                            playergethitbool = false;
                            Invoke("ToStopplayergethitSound", 1.2f);
                        }
                    }
                }
            }
        }
    }
 
    /// <summary>
    /// Makes attackAnim the only playing clip and drains the shared health by an amount scaled with
    /// frame time.
    /// </summary>
    void attack() 
    {
        anim.Play(attackAnim.name, PlayMode.StopAll);
        GameManager.MAX_HEALTH -= 2 * Time.deltaTime;
    }

    public void death()
    {
        // With the collider off, raycasts pass through the dying body instead of stopping on it.
        gameObject.GetComponent<Collider>().enabled = false;
        anim.Play(deathAnim.name, PlayMode.StopAll);
        audio.PlayOneShot(deathsound);
        stopraycastbool = true;

        // Only these two names are destroyed, after 1.5 s and 1.3 s; an object with any other name
        // is not destroyed here.
        if (gameObject.name == "UNDEADfront")
        {
            Destroy(gameObject, 1.5f);
        }else if (gameObject.name == "UNDEADback")
        {
            Destroy(gameObject, 1.3f);
        }
    }

	/// <summary>
	/// Invoked by name 1.2 s after the zombie hit sound, re-arming it.
	/// </summary>
	void ToStopPlayerSound()
	{
		playerHit = true;
	}
	
	/// <summary>
	/// Invoked by name 1.2 s after the player-hit sound, re-arming it.
	/// </summary>
	void ToStopplayergethitSound()
	{
		playergethitbool = true;
	}
}
