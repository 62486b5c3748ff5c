/*
 * Moves a mole from its resting position up to the position of its first child, holds it, then
 * moves it back down and deactivates it. Awake records both positions once, and OnEnable puts the
 * mole back at rest and resets its score value and hit points so MoleManager can reuse it.
 */
using UnityEngine;
using System.Collections;

public class MoleScript : MonoBehaviour
{

    int HP;
    int value;
    Vector2 upPos;
    Vector2 initialPos;

    [HideInInspector]
    public float moveSpeed;

    GameObject particles;

    void OnEnable()
    {
        transform.position = initialPos;
        value = 3;
        HP = 1;

        // Removes leftovers other than the UpPos marker; Destroy takes effect at the end of the
        // frame, so the child indices stay valid during the loop.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name != "UpPos")
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }
    }

    void Awake()
    {
        upPos = transform.GetChild(0).position;
        initialPos = transform.position;
    }

    public void GoUp(float waitTime)
    {
        StartCoroutine(_GoUp(waitTime));
    }

    IEnumerator _GoUp(float waitTime)
    {
        while (transform.position.y < upPos.y)
        {
            transform.position = Vector2.MoveTowards(transform.position, upPos, moveSpeed * Time.deltaTime);

            yield return null;
        }

        yield return new WaitForSeconds(waitTime);

        StartCoroutine(_GoDown());
    }

    IEnumerator _GoDown()
    {
        while (transform.position.y > initialPos.y)
        {
            transform.position = Vector2.MoveTowards(transform.position, initialPos, moveSpeed * Time.deltaTime);

            yield return null;
        }

        gameObject.SetActive(false); 
    }

    void ReduceHP()
    {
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
            // With HP starting at 1, the first call ends here, stopping the movement coroutines
            // and scoring value 3.
            StopAllCoroutines();
   
            LevelManagerScript.Instance.ChangeComboAndScore(1, value);

            // Instantiate particles
            particles = Instantiate(LevelManagerScript.Instance.particles, transform.position, Quaternion.identity);
            Destroy(particles, 1.2f);

            gameObject.SetActive(false);
        }
    }

}
