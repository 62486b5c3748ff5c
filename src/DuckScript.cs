/*
 * Duck target that rolls 1 to 3 on each enable to set its size and score value, clears leftover
 * children and starts shrinking. A single ReduceHP call pays the rolled value, spawns particles
 * and disables the duck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DuckScript : MonoBehaviour
{
    private int HP;
    private int value = 0;

    private bool scaleDown;

	GameObject particles;
	

	private void OnEnable()
	{
		// Here HP only picks the scale and the score; it is never decremented, so every duck falls
		// to one hit.
		HP = Random.Range(1, 4);


		if (HP == 1)
		{
			transform.localScale = new Vector2(3f, 3f);           
		}

		else if (HP == 2)
		{
			transform.localScale = new Vector2(2.5f, 2.5f);
		}

		else
		{		
			transform.localScale = new Vector2(2f, 2f);
		}


		value = HP;

		if (transform.childCount != 0)
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				Destroy(transform.GetChild(i).gameObject);
			}

		}

        StartCoroutine(ScaleDown());

	}



	void ReduceHP()
	{
		LevelManagerScript.Instance.ChangeComboAndScore(1, value);

		particles = Instantiate(LevelManagerScript.Instance.particles, transform.position, Quaternion.identity);
		Destroy(particles, 1.2f);

		gameObject.SetActive(false);
		
	}

	
	IEnumerator ScaleDown()
    {
        scaleDown = true;

        yield return new WaitForSeconds(0.25f);

		// scaleDown is never cleared in this class, so shrinking toward 1.25 continues until the
		// object is disabled, which stops its coroutines.
		while (scaleDown)
		{
            transform.localScale = Vector2.Lerp(transform.localScale, new Vector2(1.25f,1.25f), 0.75f * Time.deltaTime);
            yield return null;
		}

    }
	
}
