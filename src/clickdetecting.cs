using UnityEngine;
using System.Collections;

public class clickdetecting : MonoBehaviour {
    // Public variables:

    public Material score10;
    public Material score30;
    public Material score50;
    public Material score100;
    public Material score150;
    public Material score200;
    public Material score250;
    public Material score300;

	public GameObject scoreParticle; // will be used to display scores that pop out
    public UILabel scoreText; // Used to display the current sum of scores

	public AudioClip crackSound; // audio of destroyed boll 



    // vars:
    [HideInInspector]
	public Color color; // will be used to set the color of the score particle
    [HideInInspector]
	public Vector3 obj; // will be used to set the position of the score particle
    public static clickdetecting Instance; // will be used to access this from the chack script
    [HideInInspector]
	public int destroyed; // count how many boll resides near the selected one




	void Awake() {
		// Set in Awake so chack can reach it from Start.
		Instance = this;
	}
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) { // check if there's touches on the screen
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				Ray ray = GetComponent<Camera>().ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				// Any hit rigidbody must carry a chack component; the ray is limited to 10 units.
				if (Physics.Raycast(ray, out hit, 10f)&& hit.rigidbody) { // Check if the Boll is hit
					// Stored before chack.Start runs because scoresCalculation reads obj and color
					// later.
					obj = hit.collider.transform.position; // store the boll position
					color = hit.collider.renderer.material.color; // store the boll ^color
					// Runs the neighbour search now, so destroyed already reflects this tap when
					// tested below.
					hit.collider.gameObject.GetComponent<chack>().Start();
					audio.volume = 0.7f;
					audio.PlayOneShot(crackSound);
                    // destroyed 0 means the tapped bubble had no same-tag neighbour. The 10-point
                    // cost is skipped below 10, so the score stays at zero or above. scoreText
                    // must always hold an integer.
                    if (destroyed <= 0 && int.Parse(scoreText.text) >= 10)
                    {
                        GameObject score = Instantiate(scoreParticle, obj-new Vector3(0f,0f,0.3f), Quaternion.identity) as GameObject;
                        score.renderer.material = score10;
                        score.renderer.material.color = color;
                        scoreText.text = "" +(int.Parse(scoreText.text) - 10);
                    }
				}
			}
		}
	}
    /// <summary>
    /// Reads destroyed after a short wait, so it includes increments from chack.Start calls made
    /// before the coroutine resumes.
    /// </summary>
    public IEnumerator scoresCalculation()
    {
        yield return new WaitForSeconds(0.0001f);
        // Points by count: 3 gives 30, 4 gives 50, 5 gives 100, 6 gives 150, 7 gives 200, 8 gives
        // 250; 1 or 2 give nothing.
        switch (destroyed)
        {
            case 3:
                GameObject score1 = Instantiate(scoreParticle, obj-new Vector3(0f,0f,0.3f), Quaternion.identity) as GameObject;
                score1.renderer.material = score30;
                score1.renderer.material.color = color;
                scoreText.text = "" + (int.Parse(scoreText.text) + 30);
                break;
            case 4:
                GameObject score2 = Instantiate(scoreParticle, obj-new Vector3(0f,0f,0.3f), Quaternion.identity) as GameObject;
                score2.renderer.material = score50;
                score2.renderer.material.color = color;
                scoreText.text = "" + (int.Parse(scoreText.text) + 50);
                break;
            case 5:
                GameObject score3 = Instantiate(scoreParticle, obj-new Vector3(0f,0f,0.3f), Quaternion.identity) as GameObject;
                score3.renderer.material = score100;
                score3.renderer.material.color = color;
                scoreText.text = "" + (int.Parse(scoreText.text) + 100);
                break;
            case 6:
                GameObject score4 = Instantiate(scoreParticle, obj-new Vector3(0f,0f,0.3f), Quaternion.identity) as GameObject;
                score4.renderer.material = score150;
                score4.renderer.material.color = color;
                scoreText.text = "" + (int.Parse(scoreText.text) + 150);
                break;
            case 7:
                GameObject score5 = Instantiate(scoreParticle, obj-new Vector3(0f,0f,0.3f), Quaternion.identity) as GameObject;
                score5.renderer.material = score200;
                score5.renderer.material.color = color;
                scoreText.text = "" + (int.Parse(scoreText.text) + 200);
                break;
            case 8:
                GameObject score6 = Instantiate(scoreParticle, obj-new Vector3(0f,0f,0.3f), Quaternion.identity) as GameObject;
                score6.renderer.material = score250;
                score6.renderer.material.color = color;
                scoreText.text = "" + (int.Parse(scoreText.text) + 250);
                break;
        }
        // Any count above 8 gives the 300 maximum.
        if (destroyed > 8)
        {
            GameObject score7 = Instantiate(scoreParticle, obj-new Vector3(0f,0f,0.3f), Quaternion.identity) as GameObject;
            score7.renderer.material = score300;
            score7.renderer.material.color = color;
            scoreText.text = "" + (int.Parse(scoreText.text) + 300);
        }
      
        // Reset so the next tap counts from zero.
        destroyed = 0;
      

        yield break;
    }
}
