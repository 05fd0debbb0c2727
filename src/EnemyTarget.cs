/*
 * Drives one zombie: it picks a movement style at spawn, steers a NavMeshAgent toward a diversion
 * point or the target, and sets animator values and speed by distance. It also handles hits and
 * death. Awake picks state from ZombieAnimationState. Each frame Update measures the distance,
 * sets the attackCheck flag and passes the distance to AnimationStateController, which runs a
 * per-style innerState cycle driven by that flag. Damage and DieBySource share the alive flag so
 * Die runs once. Die reports the kill to the GameScoreManagerScript on GamePlayController and
 * removes the object after 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemyTarget : vp_DamageHandler {
    public GameObject GamePlayController;
    public GameObject target;
    public GameObject[] Diversion;
    public AudioClip dieSound;

    int state = 1;
    /// <summary>
    /// Step of the style cycle: 1 applies the style's move animation and speed, 2 waits for
    /// attackCheck, and 3 waits for attackCheck to clear before returning to 1.
    /// </summary>
    int innerState;
    /// <summary>
    /// While set, Update sends the zombie to Diversion[diversionIndex] first; Update clears it once
    /// the zombie is within 1 unit of that point.
    /// </summary>
    public bool check = false;
    /// <summary>
    /// True while within 2 units of target; it is only updated on frames where check is false.
    /// </summary>
    bool attackCheck;
    int diversionIndex;
    bool alive = true;
    private UnityEngine.AI.NavMeshAgent agent;
    private Animator ZombieAnimator;

    public int ZombieAnimationState = 1;
    /// <summary>
    /// Lets the far-distance speed change run once per stretch beyond 100 units instead of every
    /// frame.
    /// </summary>
    bool distanceSpeedCheck;

    public int Zombiepoints = 1;

    protected override void Awake()
    {
        // Integer Random.Range excludes its upper bound. Case 0 gives state 0, and case 1 gives 1
        // to 6. Case 2 draws 2 to 4 and maps 4 to 6, so it gives 2, 3 or 6. Case 3 draws 1 to 6
        // and maps 4 to 5, so state 5 comes up twice as often. Case 4 gives 2 or 3. Any other
        // value keeps the initializer 1, and only case 1 can give state 4.
        switch (ZombieAnimationState)
        {
            case 0://walker

                state = 0;
                break;

            case 1://runner

                state = Random.Range(1, 7);//random number for diffrent animation kind runner

                break;

            case 2://dancer

                int random1 = Random.Range(2, 5);

                if (random1 == 4)
                    state = 6;
                else
                    state = random1;
                break;

            case 3://sitter

                int random2 = Random.Range(1, 7);

                if (random2 == 4)
                    state = 5;
                else
                    state = random2;
                break;

            case 4:

                state = Random.Range(2, 4);
                break;
        }

    }

    void Start()
    {
        innerState = 1;
        attackCheck = false;
        // Yields 0 to 7, so Diversion needs at least eight entries whenever check is set.
        diversionIndex = Random.Range(0, 8);

        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();

        // This value is used on the way to a diversion point; Update sets it to 1 there and to 2
        // once the zombie heads for the target.
        agent.stoppingDistance = 1;

        ZombieAnimator = GetComponent<Animator>();

        distanceSpeedCheck = true;


    }
    void Update()
    {
        float dis;//distance for speed controll

        if (check)
        {
            // In this branch dis is the distance to the diversion point, so both the 1-unit
            // arrival test and the 100-unit test below use it.
            dis = Vector3.Distance(transform.position, Diversion[diversionIndex].transform.position);

            agent.SetDestination(Diversion[diversionIndex].transform.position);
            agent.stoppingDistance = 1;

            if (dis < 1.0f)
            {
                check = false;

                // After arrival the agent routes straight to the target; the next frame takes the
                // else branch.
                agent.SetDestination(target.transform.position);
            }
        }

        else
        {

            dis = Vector3.Distance(transform.position, target.transform.position);

            agent.SetDestination(target.transform.position);

            agent.stoppingDistance = 2;


            // The 2-unit test matches the stoppingDistance just set, so the agent halts about
            // where attackCheck turns true.
            if (dis < 2f)
            {
                attackCheck = true;
            }
            else
            {
                attackCheck = false;
            }

        }

        // Beyond 100 units the style logic is skipped. The first such frame sets animCheck 4 and
        // speed 20 and resets innerState to 1. Example: a runner at 150 units moves at 20; back at
        // 99 units, innerState 1 makes AnimationStateController restore animCheck 8 and speed 2.7.
        if (dis > 100f)
        {
            if (distanceSpeedCheck)
            {
                innerState = 1;
                distanceSpeedCheck = false;
                ZombieAnimator.SetInteger("animCheck", 4);
                agent.speed = 20f;
            }
        }
        else
        {
            distanceSpeedCheck = true;
            AnimationStateController(dis);
        }
    }

    /// <summary>
    /// Every style runs the same three-step cycle with its own values, and it writes to the
    /// animator only on step changes. Move animCheck, speed and attack animCheck by state: 0 is 2,
    /// 0.35, 6; 1 is 8, 2.7, 0; 2 is 4, 2.7, 6; 3 is 4, 2.7, 7; 4 is 9, 1, 9; 5 is 8, 2, 6; 6 is 4,
    /// 2, 0. Speed 0 holds the zombie in place while it attacks.
    /// </summary>
    void AnimationStateController(float TargetDistance)//function to control animation and speed
    {
        switch (state)
        {

            case 0://walker
                switch (innerState)
                {
                    case 1:

                        ZombieAnimator.SetInteger("animCheck", 2);

                        agent.speed = 0.35f;
                        innerState = 2;
                        break;

                    case 2:

                        if (attackCheck == true)
                        {

                            ZombieAnimator.SetInteger("animCheck", 6);
                            agent.speed = 0f;
                            innerState = 3;
                        }

                        break;

                    case 3:

                        if (attackCheck == false)
                        {

                            innerState = 1;
                        }

                        break;
                }

                break;
            case 1://runner
                switch (innerState)
                {
                    case 1:

                        ZombieAnimator.SetInteger("animCheck", 8);
                        agent.speed = 2.7f;
                        innerState = 2;
                        break;

                    case 2:

                        if (attackCheck == true)
                        {

                            ZombieAnimator.SetInteger("animCheck", 0);
                            agent.speed = 0f;
                            innerState = 3;
                        }

                        break;

                    case 3:

                        if (attackCheck == false)
                        {

                            innerState = 1;
                        }

                        break;
                }


                break;

            case 2://crawler

                switch (innerState)
                {
                    case 1:

                        ZombieAnimator.SetInteger("animCheck", 4);
                        agent.speed = 2.7f;
                        innerState = 2;
                        break;

                    case 2:

                        if (attackCheck == true)
                        {

                            ZombieAnimator.SetInteger("animCheck", 6);
                            agent.speed = 0f;
                            innerState = 3;
                        }

                        break;

                    case 3:

                        if (attackCheck == false)
                        {

                            innerState = 1;
                        }

                        break;
                }

                break;
            case 3://jumper

                switch (innerState)
                {
                    case 1:

                        ZombieAnimator.SetInteger("animCheck", 4);
                        agent.speed = 2.7f;
                        innerState = 2;
                        break;

                    case 2:

                        if (attackCheck == true)
                        {

                            ZombieAnimator.SetInteger("animCheck", 7);
                            agent.speed = 0f;
                            innerState = 3;
                        }

                        break;

                    case 3:

                        if (attackCheck == false)
                        {

                            innerState = 1;
                        }

                        break;
                }

                break;

            case 4://dancer

                switch (innerState)
                {
                    case 1:

                        ZombieAnimator.SetInteger("animCheck", 9);
                        agent.speed = 1f;
                        innerState = 2;
                        break;

                    case 2:

                        if (attackCheck == true)
                        {

                            ZombieAnimator.SetInteger("animCheck", 9);
                            // In styles 4, 5 and 6, entering the attack step schedules one damage
                            // check 2 seconds later; styles 0 to 3 start no coroutine in this
                            // method.
                            StartCoroutine("CoroutineHealthDecreasor");
                            agent.speed = 0f;
                            innerState = 3;
                        }

                        break;

                    case 3:

                        if (attackCheck == false)
                        {

                            // Leaving range restarts at step 1, so the next time the zombie comes
                            // back into range it schedules another delayed hit.
                            innerState = 1;
                        }

                        break;
                }
                break;

            case 5://sitter

                switch (innerState)
                {
                    case 1:

                        ZombieAnimator.SetInteger("animCheck", 8);
                        agent.speed = 2f;
                        innerState = 2;
                        break;

                    case 2:

                        if (attackCheck == true)
                        {

                            ZombieAnimator.SetInteger("animCheck", 6);
                            StartCoroutine("CoroutineHealthDecreasor");
                            agent.speed = 0f;
                            innerState = 3;
                        }

                        break;

                    case 3:

                        if (attackCheck == false)
                        {

                            innerState = 1;
                        }

                        break;
                }
                break;

            case 6://stander
                switch (innerState)
                {
                    case 1:

                        ZombieAnimator.SetInteger("animCheck", 4);
                        agent.speed = 2f;
                        innerState = 2;
                        break;

                    case 2:

                        if (attackCheck == true)
                        {

                            ZombieAnimator.SetInteger("animCheck", 0);
                            StartCoroutine("CoroutineHealthDecreasor");
                            agent.speed = 0f;
                            innerState = 3;
                        }

                        break;

                    case 3:

                        if (attackCheck == false)
                        {

                            innerState = 1;
                        }

                        break;
                }
                break;
        }
    }
    public void EnemyAttackPlayer()// damage function
    {
        // The hit lands only if the target is still within 2 units when this runs. After the
        // 2-second delay in CoroutineHealthDecreasor, a player who has stepped away takes nothing.
        float distance = Vector3.Distance(transform.position, target.transform.position);

        if (distance < 2.0f)
        {
            // With DontRequireReceiver, a target that has no Damage method raises no error; the
            // amount sent is always 1.
            target.SendMessage("Damage", 1.0f, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Every hit subtracts exactly 1, whatever damageInfo holds, so MaxHealth is really a hit
    /// count. The alive flag, also cleared by DieBySource, stops later hits and grenades from
    /// calling Die again during the 3-second destroy delay.
    /// </summary>
    public override void Damage(vp_DamageInfo damageInfo)
    {
        MaxHealth -= 1;


        if (MaxHealth <= 0 && alive)
        {
            alive = false;

            Die();
        }
    }

    public override void Die()
    {

        // Requires an AudioSource on the same GameObject.
        GetComponent<AudioSource>().PlayOneShot(dieSound);//play die sound

        vp_SurfaceIdentifier surface = GetComponentInChildren<vp_SurfaceIdentifier>();

        // Destroy on a component removes only that component, so the zombie body stays for the
        // death animation.
        Destroy(surface);//destroy surface identifier
        // The integer range gives 0 or 1, an even chance between the two values of the "Death"
        // animator flag.
        int DeathRandom = Random.Range(0,2);


        if(DeathRandom == 1)
        {
            ZombieAnimator.SetBool("Death", true);
        }
        else
        {
       
            ZombieAnimator.SetBool("Death", false);
        }

        // Speed 0 keeps the agent where it died while the 3-second destroy delay runs.
        ZombieAnimator.SetInteger("animCheck", 3);
        agent.speed = 0;
        StartCoroutine("DestroyGameObject");

        // The score rises by Zombiepoints per kill; the alive guard in both callers keeps a kill
        // from counting twice.
        GamePlayController.GetComponent<GameScoreManagerScript>().UpdateScore(Zombiepoints);
        GamePlayController.GetComponent<GameScoreManagerScript>().UpdateZombiesKilled();



    }

    IEnumerator DestroyGameObject()
    {

        // WaitForSeconds uses scaled time, so a lowered Time.timeScale lengthens this delay.
        yield return new WaitForSeconds(3f);

        Destroy(gameObject);

    }

    IEnumerator CoroutineHealthDecreasor()
    {

        yield return new WaitForSeconds(2);

        EnemyAttackPlayer();

    }


    public override void DieBySource(Transform source)
    {
        Debug.Log("DieByNade");
        // Stores the source in both inherited fields, then uses the same alive guard as Damage.
        OriginalSource = Source = source;

        if (alive)
        {
            alive = false;

            Die();
        }
    }
}
