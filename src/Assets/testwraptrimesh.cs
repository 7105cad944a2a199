/*
 * A test scene that builds a MakeTerrainLowPolyOcean from one of several size and edge-length
 * presets, viewed by a camera looking straight down. Holding the mouse or a touch moves the sheet
 * to the point under it on the y=0 plane. Keys F and S, or the on-screen buttons, toggle far-plane
 * visibility and sharp faces. The toggles and the preset index are static, so they keep their
 * values when the scene is loaded again from the preset button.
 */
using UnityEngine;
using UnityEngine.UI;

public class testwraptrimesh : MonoBehaviour
{
    static bool FarPlanesVisible = true;
    static int ComboNo;
    /// <summary>
    /// Each preset takes two entries: a size, cast to int, then an edge length. ComboNo 2 reads
    /// indices 4 and 5, giving size 75 and edge length 0.33333.
    /// </summary>
    float[] SetupCombinations = { 25, 1f, 50, 0.5f, 75, 0.33333f, 100, 0.25f, 
        25, 2f, 25, 4f, 50, 1f, 50, 2f, 100, 1f};

    const int ComboStride = 2;
    MakeTerrainLowPolyOcean mtlpo;
    static bool DisplaySharpFaces = false;
    
    void Start()
    {
        gameObject.AddComponent<Escape>();

        Camera.main.transform.localRotation = Quaternion.Euler(90, 0, 0);
        Camera.main.transform.position = Vector3.up * 35;

        mtlpo = MakeTerrainLowPolyOcean.Create(
            (int)SetupCombinations[ComboNo*ComboStride],
            SetupCombinations[ComboNo*ComboStride + 1]);
    }
    
    void Update()
    {
        // Only direct children named "FarPlane" are affected. They are set before the keys are
        // read, so a toggle shows on the next frame.
        foreach (Transform T in mtlpo.transform)
        {
            if (T.name == "FarPlane")
            {
                T.GetComponent<Renderer>().enabled = FarPlanesVisible;
            }
        }

        if (Input.GetKeyDown(KeyCode.F))
        {
            FarPlanesVisible = !FarPlanesVisible;
        }


        if (Input.GetKeyDown(KeyCode.S))
        {
            DisplaySharpFaces = !DisplaySharpFaces;
        }

        if (Input.GetMouseButton(0))
        {
            // Mouse y counts from the bottom, so presses in the lowest tenth of the screen, where
            // the buttons are, do not move the sheet.
            if (Input.mousePosition.y >= 0.1f * Screen.height)
            {
                Plane p = new Plane(Vector3.up, Vector3.zero);
                Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
                float F;
                // Raycast is false when the ray runs parallel to or away from the plane; the sheet
                // then stays where it was.
                if (p.Raycast(r,out F))
                {
                    mtlpo.transform.position = r.GetPoint(F);
                }
            }
        }

        // The flag is pushed to the ocean before MyUpdate, each frame.
        mtlpo.DisplaySharpFaces = DisplaySharpFaces;
        mtlpo.MyUpdate();
    }

    void OnGUI()
    {
        var R = new Rect(Screen.width * 0.49f, Screen.height * 0.01f, Screen.width * 0.5f, Screen.height * 0.05f);
        GUI.color = Color.black;
        GUI.Label(R, "Touch to move wrapping water sheet", OurStyles.LABELLJ(12));
        GUI.color = Color.white;

        var stylecombo = OurStyles.BUTTONBASE(10);
        
        R = new Rect(Screen.width * 0.53f, Screen.height * 0.89f, Screen.width * 0.46f, Screen.height * 0.1f);
        if (GUI.Button(R,string.Format("Preset #{0}:\nSize {1}, Edgelen {2}",
            ComboNo,SetupCombinations[ComboNo*ComboStride],SetupCombinations[ComboNo*ComboStride +1]), stylecombo))
        {
            ComboNo++;
            // 18 entries / 2 = 9 presets, so advancing past preset 8 wraps to 0.
            if (ComboNo >= SetupCombinations.Length / ComboStride)
            {
                ComboNo = 0;
            }
            STATE.GotoScene(null, false, false);
        }

        R = new Rect(Screen.width * 0.01f, Screen.height * 0.89f, Screen.width * 0.25f, Screen.height * 0.1f);
        if (GUI.Button(R,string.Format("Far Planes: {0}",FarPlanesVisible ? "YES" : "NO"), stylecombo))
        {
            FarPlanesVisible = !FarPlanesVisible;
        }

        R = new Rect(Screen.width * 0.27f, Screen.height * 0.89f, Screen.width * 0.25f, Screen.height * 0.1f);
        // The label reads the ocean's copy of the flag, so it can lag a click by one Update.
        if (GUI.Button(R,string.Format("Sharp Edge: {0}", mtlpo.DisplaySharpFaces ? "YES" : "NO"), stylecombo))
        {
            DisplaySharpFaces = !DisplaySharpFaces;
        }
    }


}
