/*
 * Keeps one randomly chosen child and destroys the rest; each of ExtraChancesOfDestroyingAll adds
 * a pick that matches no child, so every child is destroyed.
 */
using UnityEngine;

public class DestroyAllButOneChildRandomly : MonoBehaviour
{
  [Tooltip("Higher chance of complete destruction.")]
  public int ExtraChancesOfDestroyingAll;
  void Start() //expects child layout to be determined prior
  {
    var ChildCount = transform.childCount;
    ChildCount += ExtraChancesOfDestroyingAll;
    
    if (ChildCount > 0) { //Avoid divide by 0
      // With 3 children and 2 extra chances the pick is 0 to 4, and a 3 or 4 destroys every child,
      // a 2-in-5 chance.
      var DesignatedChildIndex = Random.Range(0, ChildCount);
      
      var dest_arr = new Transform[transform.childCount];
      for (int i=0; i<transform.childCount; i++) {
        dest_arr[i] = transform.GetChild(i);
      }
      
      for (var i=0; i<dest_arr.Length; i++) {
        if (DesignatedChildIndex != i) {
          // Destroy is deferred to the end of the frame, so child indices stay valid during this
          // loop.
          Destroy(transform.GetChild(i).gameObject);
        }
      }
    }
  }
}
