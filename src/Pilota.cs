using UnityEngine;

public class Pilota : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Bounces are handled on triggers by mirroring velocity by hand.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col){
        Debug.Log("caca");
        if (col.gameObject.tag == "bouncewall"){
            Debug.Log("cacabona");
            Rigidbody2D rb = GetComponent<Rigidbody2D>();
            // A wall at exactly y = 0 flips x; any other bouncewall flips y.
            if( col.gameObject.transform.position.y == 0){
                rb.velocity = new Vector2(-rb.velocity.x,rb.velocity.y);
            }
            else{
                rb.velocity = new Vector2(rb.velocity.x,-rb.velocity.y);
            }
        }
    }
}
