using UnityEngine;

public class ztestonly_makecubestacklevel : MonoBehaviour
{
	void Start ()
    {
        MakeCubeStackLevel.Create(new Vector3(300, 1, 400));
	}
}
