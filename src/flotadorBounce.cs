/*
 * On collision, pushes the other body away from this object's position with an impulse of 7.5
 * times their offset, so contacts farther from the centre bounce harder. The other object needs a
 * Rigidbody2D.
 */
using UnityEngine;

public class flotadorBounce : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnCollisionEnter2D(Collision2D col)
    {
        Rigidbody2D r = col.gameObject.GetComponent<Rigidbody2D>();
        Vector2 dir = GetComponent<Transform>().position - col.gameObject.transform.position;
        r.AddForce(new Vector2(-dir.x, -dir.y)*7.5f, ForceMode2D.Impulse);
    }
}
