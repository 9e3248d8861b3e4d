using UnityEngine;

/**
 * Base de los enemigos: sigue al jugador, lo golpea al alcanzarlo y muere al perder su vida
 */
public class GenericEnemy : MonoBehaviour {
    public float life = 100;
    public float speed = 3;
    public float reach = 2;
    public float damage = 10;
    public float secondsBetweenHits = 1;
    public int score = 10;
    public bool followPlayer = true;
    public GameObject lifeBarGO;
    protected Transform target;
    protected Vector3 targetOffset;
    // Where it goes once it stops following; the bosses set it on the others (protected internal for that).
    protected internal Vector3 unfollowingPos;
    private float fullLife;
    private float nextHit;

    public virtual void Awake() {
        this.fullLife = this.life;
        this.target = GameObject.FindGameObjectWithTag("Player").transform;
    }

    private void Update() {
        Vector3 goal = this.followPlayer ? this.target.position : this.unfollowingPos;
        if (this.followPlayer) {
            this.LookAtTarget();
            if (Vector3.Distance(this.transform.position, goal) <= this.reach) {
                if (Time.time >= this.nextHit) {
                    this.nextHit = Time.time + this.secondsBetweenHits;
                    this.target.GetComponent<PlayerController>().HitPlayer(this.damage);
                }
                return;
            }
        }
        this.transform.position = Vector3.MoveTowards(this.transform.position, goal, this.speed * Time.deltaTime);
    }

    public virtual void LookAtTarget() {
        this.transform.LookAt(this.target.position + this.targetOffset);
    }

    public virtual void HitEnemy(float value) {
        this.life -= value;
        this.lifeBarGO.SetActive(true);
        if (this.life <= 0) {
            this.KillEnemy();
        }
    }

    public virtual void KillEnemy() {
        InGameController.enemyKills++;
        LevelController.scorePerLevel += this.score;
        // Ready to be spawned again by the waves.
        this.life = this.fullLife;
        this.followPlayer = true;
        this.lifeBarGO.SetActive(false);
        this.gameObject.SetActive(false);
        InGameController.TriggerWaveChangedEvent();
    }
}
