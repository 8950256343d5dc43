/*
 * Destroys its own GameObject once when PlayOver is called; any later call does nothing.
 */
using UnityEngine;

public class AnimationEvent:MonoBehaviour
{
   private bool IsOver = false;
   public void PlayOver()
   {
      if (!IsOver)
      {
         IsOver = true;
         Destroy(gameObject);
      }
   }
}
