using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public Rigidbody2D rb;
    public int strength = 20;
    void Start()
    {
        rb = this.GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    /// <summary>
    /// Velocity is set directly, not added, so each key press replaces the current motion with one
    /// of four fixed directions.
    /// </summary>
    void Update()
    {
        // GetKeyDown fires once per press, unlike the agent's heuristic, which reads held keys
        // every decision.
        if(Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow)){
            rb.velocity = Vector2.up * strength;
        }
        if(Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow)){
            rb.velocity = Vector2.left * strength;
        }
        if(Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.DownArrow)){
            rb.velocity = Vector2.down * strength;
        }
        if(Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow)){
            rb.velocity = Vector2.right * strength;
        }
    }
    /// <summary>
    /// Only deactivates the object; again() reactivates and repositions it.
    /// </summary>
    public void Kill(){
        gameObject.SetActive(false);
    }
}
