/*
 * On start, loops one animation on track 0 of the child SkeletonGraphic, swaps the attachment
 * shown in one slot, and logs the name of each animation event its state raises.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class TestSpine : MonoBehaviour
{
   void Start()
   {
      var skeletonGraphic = GetComponentInChildren<SkeletonGraphic>();
      skeletonGraphic.AnimationState.SetAnimation(0, "level_starup" , true);
      NorrovelDebug.InfoBlue("");
      skeletonGraphic.AnimationState.Event += LevelEvent;
      var di = skeletonGraphic.Skeleton.FindSlot("level_di1");
      skeletonGraphic.Skeleton.SetAttachment("level_di1", "level_di8");
   }
   /// <summary>
   /// Subscribed to AnimationState.Event in Start; it logs every event name and adds a second line
   /// only for Note_appear.
   /// </summary>
   private void LevelEvent(TrackEntry state, Spine.Event e)
   {
      Debug.Log(e.Data.Name);
      if(e.Data.Name == "Note_appear")
      {
            Debug.Log("Play Note");
      }
   }

   public void SetNormal()
   {
      
   }

   // Update is called once per frame
   void Update()
   {

   }
}
