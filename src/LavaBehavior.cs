/*
 * Ends a round when something touches the lava: it removes the circle, plays particles at the
 * hitter and shows the game-over screen. In human mode, Space restarts the round only while that
 * screen is shown.
 */
using UnityEngine;

public class LavaBehavior : MonoBehaviour
{
    public LogicScript logics;
    public GameObject gameoverscreen;
    public bool gameover;
    public ParticleSystem deathParticles;
    // Start is called before the first frame update
    void Start()
    {
        logics = gameObject.transform.parent.Find("LogicManager").GetComponent<LogicScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if(gameover && gameoverscreen.activeSelf && Input.GetKeyDown(KeyCode.Space)){
            gameover = false;
            logics.again();
        }
    }
    void OnCollisionEnter2D(Collision2D collision){
        gameover = true;
        Destroy(gameObject.transform.parent.Find("Circle").gameObject);
        Instantiate(deathParticles, collision.collider.transform.position, collision.collider.transform.rotation);
        if(logics.human){
            collision.collider.GetComponent<PlayerScript>().Kill();
        }
        logics.setDisplay("oops.");
        gameoverscreen.SetActive(true);
        if(!logics.human){
            // The penalty is added before end, so it counts toward the episode being closed. end
            // then starts a new episode, whose OnEpisodeBegin calls again and hides the screen.
            collision.collider.GetComponent<AIGo>().deathreward(logics.score);
            collision.collider.GetComponent<AIGo>().end();
        }
        
    }
}
