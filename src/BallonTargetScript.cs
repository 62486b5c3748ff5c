/*
 * Balloon target that rolls 1 to 3 hit points each time it is enabled and sets its colour and size
 * from that roll. When hits bring the points to zero it pops, pays the rolled value as score and
 * spawns a short-lived particle effect.
 */
using UnityEngine;

public class BallonTargetScript : MonoBehaviour
{
    private int HP;
    private int value = 0;

   
    private void OnEnable()
    {
        // Random.Range with ints excludes the upper bound, so HP is 1, 2 or 3, and fewer points
        // give a larger, easier balloon.
        HP = Random.Range(1, 4);


        if (HP == 1)
        {
            GetComponent<SpriteRenderer>().color = Color.yellow;
            transform.localScale = new Vector2(3f, 3f);
           
        }

        else if (HP == 2)
        {
            GetComponent<SpriteRenderer>().color = Color.magenta;
            transform.localScale = new Vector2(2f, 2f);
        }

        else
        {
            GetComponent<SpriteRenderer>().color = Color.red;
            transform.localScale = new Vector2(1.5f, 1.5f);
        }
		

		// The score value is fixed at the spawn roll, so a 3-point balloon still pays 3 after its
		// colour has stepped down.
		value = HP;

        if (transform.childCount != 0)
        {
			// Destroy is deferred to the end of the frame, so childCount stays constant while this
			// loop removes children left from a previous use.
			for (int i = 0; i < transform.childCount; i++)
			{
				Destroy(transform.GetChild(i).gameObject);
			}
			
        }
    }


    void ReduceHP()
    {
		
        // Each hit steps down the same colour ladder used at spawn, from red to magenta to yellow.
        HP--;
        if (HP == 2)
        {
            GetComponent<SpriteRenderer>().color = Color.magenta;
        }

        else if (HP == 1)
        {
            GetComponent<SpriteRenderer>().color = Color.yellow;
        }
        else if (HP == 0)
        {
            this.gameObject.SetActive(false);
            LevelManagerScript.Instance.ChangeComboAndScore(1, value);

			particles = Instantiate(LevelManagerScript.Instance.particles, transform.position, Quaternion.identity);
			Destroy(particles, 1.2f);
        }
    }

	GameObject particles;
}
