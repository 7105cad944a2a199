/*
 * Spawns one golf ball of diameter Size at this point, optionally dropped onto the ground first,
 * and destroys that ball when this component is disabled. The ball gets no OnSunk, so the
 * factory's logging default stays until a scoresheet hit rebinds it. The gizmo draws the ball's
 * radius.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GuestSceneGolfBallSpawnPoint : MonoBehaviour
{
    GameObject BallThatIMade;
    public bool CastToGround = true;
    public float Size = 4f;

    public static GuestSceneGolfBallSpawnPoint Create(Vector3 pos)
    {
        GameObject go = new GameObject("GuestSceneGolfBallSpawnPoint.Create();");
        go.transform.position = pos;

        return go.AddComponent<GuestSceneGolfBallSpawnPoint>();
    }

    void Start()
    {
        Vector3 pos = this.transform.position;

        if(this.CastToGround)
        {
            // Casting from 250 above with a 500 range finds ground within 250 above or below the
            // point. On a miss the ball spawns at the point itself.
            Ray r = new Ray(pos + Vector3.up * 250f, Vector3.down);
            RaycastHit h;

            if (Physics.Raycast(r, out h, 500f))
            {
                pos = h.point;
            }
        }

        var ball = GolfballFactory.Create(pos, this.Size, null);
        BallThatIMade = ball.gameObject;
        
    }

    /// <summary>
    /// OnDisable also runs when this object is destroyed, so the ball goes with its spawn point.
    /// </summary>
    void OnDisable()
    {
        if (BallThatIMade)
        {
            GameObject.Destroy(BallThatIMade);
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(this.transform.position, Size / 2f);
    }
}
