/*
 * Drives one cloud sprite: Move picks a tint from the level manager's precisionLevelID, a random
 * sprite and a random scale, then starts a coroutine that glides the cloud between two anchor
 * transforms. A cloud starting on the left shrinks toward zero as it drifts right, and one
 * starting on the right grows from zero as it drifts left. On arrival it deactivates itself,
 * decrements the parent manager's activeClouds count and asks the manager for a replacement cloud.
 */
using UnityEngine;
using System.Collections;

public class CloudsScript : MonoBehaviour {

    [HideInInspector]
    public Transform leftPosition, rightPosition;
    [HideInInspector]
    public Color myColor;

    private CloudManagerScript manager;
    private float tmpScale;
    private int sideControl;

    void Awake()
    {
        // The parent object must carry CloudManagerScript, because Move reads its colors and
        // sprites.
        manager = transform.parent.GetComponent<CloudManagerScript>();
    }

    public void Move()
    {
        // Tint bands: IDs below 10 use bridgeColor, 10 through 19 use roadColor, and 20 or more
        // use desertColor.
        if (LevelManagerScript.Instance.precisionLevelID < 10)
        {
            myColor = manager.bridgeColor;
        }
        else if (LevelManagerScript.Instance.precisionLevelID >= 10 && LevelManagerScript.Instance.precisionLevelID < 20)
        {
            myColor = manager.roadColor;
        }
        else
        {
            myColor = manager.desertColor;
        }
        GetComponent<SpriteRenderer>().color = myColor;
        // The integer Random.Range excludes its upper bound, so index 0, 1 or 2 is chosen and
        // cloudSprites needs at least three entries.
        GetComponent<SpriteRenderer>().sprite = manager.cloudSprites[Random.Range(0, 3)];

        tmpScale = Random.Range(1f, 1.5f);
        transform.localScale = new Vector2(tmpScale, tmpScale);

        sideControl = Random.Range(0, 2);
        StartCoroutine(MoveClouds());
    }

    IEnumerator MoveClouds()
    {
        float speed;

        if (sideControl == 0)
        {
            transform.position = new Vector2(leftPosition.position.x + Random.Range(-3f, 3f), leftPosition.position.y);
            float randomFactor = Random.Range(30f, 40f);
            // Dividing the distance by 30 to 40 makes the trip last roughly that many seconds,
            // e.g. a distance of 70 with a factor of 35 gives 2 units per second.
            speed = Mathf.Abs(Vector2.Distance(transform.position, rightPosition.position) / randomFactor);
            float newRight = rightPosition.position.x + Random.Range(-3f, 3f);

            // The loop exits once y equals the anchor's y, which works because MoveTowards lands
            // exactly on the target when the remaining distance fits in one step.
            while (transform.position.y != rightPosition.position.y)
            {
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(newRight, rightPosition.position.y), speed * Time.deltaTime);
                // The scale changes at a third of the movement rate.
                transform.localScale = Vector2.MoveTowards(transform.localScale, Vector2.zero, speed * Time.deltaTime / 3);
                yield return null;
            }
        }
        else
        {
            float newLeft = leftPosition.position.x + Random.Range(-3f, 3f);
            transform.position = new Vector2(rightPosition.position.x + Random.Range(-3f, 3f), rightPosition.position.y);
            float randomFactor = Random.Range(30f, 40f);
            speed = Mathf.Abs(Vector2.Distance(leftPosition.position, transform.position) / randomFactor);
            transform.localScale = Vector2.zero;

            while (transform.position.y != leftPosition.position.y)
            {
                transform.position = Vector2.MoveTowards(transform.position, new Vector2(newLeft, leftPosition.position.y), speed * Time.deltaTime);
                transform.localScale = Vector2.MoveTowards(transform.localScale, new Vector2(tmpScale, tmpScale), speed * Time.deltaTime / 3);
                yield return null;
            }
        }
        gameObject.SetActive(false);
        manager.activeClouds--;
        manager.GenerateCloud();

        // This is a one-in-three chance (a roll of 0 out of 0 to 2) of spawning an extra cloud.
        if (Random.Range(0, 3) == 0)
        {
            manager.GenerateCloud();
        }
    }
}
