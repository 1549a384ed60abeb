/*
 * Clears matching balls by chain reaction. Start flattens this ball and every Container child onto
 * z=0. For each same-tag neighbour it enables that neighbour's chack, emits a particle burst in
 * this ball's colour, counts itself once into the shared destroyed total, and schedules its own
 * destruction.
 */
using UnityEngine;
using System.Collections;

public class chack : MonoBehaviour {
   public GameObject particle;
   Color color;
   Vector3 obj;
   bool count = true;
   public void Start()
   {
       GameObject container = GameObject.Find("Container");
       rigidbody.position = new Vector3(rigidbody.position.x, rigidbody.position.y, 0);
       Vector3 position = transform.position;
       
       foreach(Transform trans in container.transform)
       {
         trans.position = new Vector3(trans.position.x, trans.position.y, 0);
         position.z = 0f;
         
         // sqrMagnitude avoids a square root: 0.03 squared is a radius of about 0.17 units, and
         // the lower bound skips this ball itself.
         float d = (trans.position - position).sqrMagnitude;
           
         if ((d > 0.0001f) && (d < 0.03f) && (this.gameObject.tag == trans.gameObject.tag))
         {

             trans.gameObject.GetComponent<chack>().enabled = true;
             // get the particleAnimator component from the particle
            

             Color[] col = particle.GetComponent<ParticleAnimator>().colorAnimation;
             col[0] = renderer.material.color;
             col[1] = renderer.material.color;
             col[2] = renderer.material.color;
             col[3] = renderer.material.color;
             col[4] =  renderer.material.color;
             particle.GetComponent<ParticleAnimator>().colorAnimation = col;
             
             // will release the particles at the Boll position
             Instantiate(particle, this.transform.position, this.transform.rotation);
             // count stops one ball with several neighbours from adding to destroyed twice. It is
             // cleared only while time runs, so at timeScale 0 each matching neighbour increments
             // it again.
             if (count == true)
             {
                 clickdetecting.Instance.destroyed++;
                 if (Time.timeScale != 0)
                 {
                     StartCoroutine(clickdetecting.Instance.scoresCalculation());
                     count = false;
                 }
                 StartCoroutine(waitDestroy());
             }
    
         }
       }
     
   }
   // Destroy the boll
   IEnumerator waitDestroy()
    {
        // The delay grows with the chain; five destroyed balls wait 0.0005 seconds.
        yield return new WaitForSeconds(0.0001f*clickdetecting.Instance.destroyed);
        Destroy(this.gameObject);
    }
	
}
