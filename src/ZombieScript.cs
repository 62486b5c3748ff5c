/*
 * Drives one pooled enemy from an off point to a start point, then to an end point while growing
 * toward maxScale, and deactivates it on arrival. InitializeZombie resets position, hit points,
 * colour, scale and children and restarts the movement chain, so an instance that is still moving
 * can be reused. ReduceHP lowers the hit points and recolours, and on zero scores, spawns
 * particles and deactivates.
 */
using UnityEngine;
using System.Collections;

public class ZombieScript : MonoBehaviour {

    Vector2 startPos;
    Vector2 endPos;

    float speed;

    int HP;
    int value;

    float scale;
    Vector2 maxScale;

    public float scalingSpeed;

    GameObject particles;

    public void InitializeZombie(Vector2 _offPos, Vector2 _startPos, Vector2 _endPos, float _speed, float _maxScale)
    {
        transform.position = _offPos;
        startPos = _startPos;
        endPos = _endPos;
        speed = _speed;
        maxScale = new Vector2(_maxScale, _maxScale);
        // With integers Random.Range excludes 4, giving 1 to 3 hit points; value copies it, so
        // tougher enemies score more.
        HP = Random.Range(1, 4);
        if (HP == 1)
        {
            GetComponent<SpriteRenderer>().color = Color.yellow;
        }
        else if (HP == 2)
        {
            GetComponent<SpriteRenderer>().color = Color.magenta;
        }
        else
        {
            GetComponent<SpriteRenderer>().color = Color.red;
        }

        value = HP;

        if (startPos.y == -1)
        {
            scale = 1.25f;
        }
        else
        {
            scale = 1;
        }
        // Scaling follows the walk speed: with speed 2 the scale grows 0.7 per second, so going
        // from 1 to maxScale 3 takes about 2.9 seconds if the walk lasts that long.
        scalingSpeed = speed * 0.35f;

        transform.localScale = new Vector2(scale, scale);

        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }

        StopAllCoroutines();
        StartCoroutine(GoToStartPos());
    }

    IEnumerator GoToStartPos()
    {
        bool goToStart = true;

        while (goToStart)
        {
            transform.position = Vector2.MoveTowards(transform.position, startPos, speed * Time.deltaTime);

            // MoveTowards lands exactly on the target once within one step, so this exact x
            // comparison is reached; only x is checked.
            if (transform.position.x == startPos.x)
            {
                goToStart = false;
            }

            yield return null;
        }
        StartCoroutine(GoToEndPos());
    }

    IEnumerator GoToEndPos()
    {
        bool goToEnd = true;

        while (goToEnd)
        {
            transform.position = Vector2.MoveTowards(transform.position, endPos, speed * Time.deltaTime);
            transform.localScale = Vector2.MoveTowards(transform.localScale, maxScale, scalingSpeed * Time.deltaTime);

            if (transform.position.x == endPos.x)
            {
                goToEnd = false;
            }

            yield return null;
        }

        StopAllCoroutines();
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
            StopAllCoroutines();

            LevelManagerScript.Instance.ChangeComboAndScore(1, value);

            // Instantiate particles
            particles = Instantiate(LevelManagerScript.Instance.particles, transform.position, Quaternion.identity);
            Destroy(particles, 1.2f);

            gameObject.SetActive(false);
        }
    }

}
