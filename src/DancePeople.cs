/*
 * Animates a crowd character: it starts "stand" at a random point of the clip, and after
 * WalkToTarget it turns and walks each frame toward the next path point, switches to an uphill
 * walk for the final leg and deactivates itself once the end is passed.
 */
using UnityEngine;

public class DancePeople : MonoBehaviour
{
    public string[] danceArray;
    public Transform[] walkPoints;

    public int nowPoint;

    public bool walkToTarget;

    void Start()
    {
        PlayDance();
    }

    void PlayDance()
    {
        GetComponent<Animator>().Play("stand", -1, Random.Range(0f, 0.9f));
    }

    public void WalkToTarget(Transform[] points)
    {
        walkPoints = points;
        walkToTarget = true;
        GetComponent<Animator>().CrossFade("IdleWalk", 0.1f);

        // A character on the last point's positive local-x side starts at the second-to-last
        // point; otherwise it is placed on the first point and walks from the current nowPoint.
        if (walkPoints[walkPoints.Length - 1].InverseTransformPoint(transform.position).x > 0)
        {
            nowPoint = walkPoints.Length - 2;
        }else
        {
            transform.position = walkPoints[0].position;
        }
    }

    void SetSpeed()
    {
        GetComponent<Animator>().speed = 1;
    }

    void Update()
    {
        if (walkToTarget)
        {
            // Forward is aimed at the target only to read its yaw; the saved rotation is restored
            // so the turn is limited to 300 degrees per second about the vertical.
            Quaternion _rot = transform.rotation;
            transform.forward = walkPoints[nowPoint].position - transform.position;
            Vector3 targetRotation = new Vector3(0, transform.eulerAngles.y, 0);
            transform.rotation = _rot;
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetRotation), 300 * Time.deltaTime);

            transform.Translate(0, 0, 1 * Time.deltaTime);
            // On the final leg the character rises 0.3 units per second; elsewhere its height
            // eases toward the point's height.
            if (nowPoint == walkPoints.Length - 1)
            {
                transform.Translate(0, 0.3f * Time.deltaTime, 0);
            }
            else
            {
                transform.position = new Vector3(transform.position.x, Mathf.Lerp(transform.position.y, walkPoints[nowPoint].position.y, Time.deltaTime), transform.position.z);
            }


            // Arrival ignores height: horizontal distance under 0.3 counts.
            if (Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(walkPoints[nowPoint].position.x, walkPoints[nowPoint].position.z)) < 0.3f)
            {
                nowPoint++;
                if (nowPoint == walkPoints.Length - 1)
                {
                 
                    GetComponent<Animator>().CrossFade("UphillWalk", 0.5f);
                }

                // nowPoint reaching Length means every point is passed; stopping here keeps Update
                // from indexing past walkPoints.
                if (nowPoint == walkPoints.Length)
                {
                    walkToTarget = false; gameObject.SetActive(false);




                }
            }
        }
    }
}
