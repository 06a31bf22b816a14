using System.Threading.Tasks;
using UniRx;
using UnityEngine;

namespace Consumables.BattleItems
{
/// <summary>
/// Drives the "_Slice" float on one shield material by a curve, once per frame, so the shield
/// slices in or out.
/// </summary>
public class ShieldAnimator : MonoBehaviour
{
   [SerializeField]
   private Renderer _shieldMaterialRenderer;
   [SerializeField]
   private AnimationCurve _sliceAnimationCurve;
   
   private Material _shieldMaterial;
   
   
   private void Start()
   {
      _shieldMaterial = _shieldMaterialRenderer.material;  
   }

   private void OnDestroy()
   {
      // The renderer's material is this shield's own copy.
      Destroy(_shieldMaterial);
   }


   private void Update()
   {
      // Holds world rotation at identity every frame so the shield does not turn with the vehicle
      // it is parented to.
      gameObject.transform.rotation = Quaternion.identity;
   }

   public async Task AnimateAppearing(float appearingTime)
   {
      await AnimateAppearingOrDisappearing(appearingTime, true);
   }

   public async Task AnimateDisappearing(float disappearingTime)
   {
      await AnimateAppearingOrDisappearing(disappearingTime, false);
   }

   private async Task AnimateAppearingOrDisappearing(float animationTime, bool isAppearing)
   {
      // Starting at one frame's delta skips curve key 0; a zero or negative time runs no frames
      // and sets nothing. It stops once the shield is destroyed with its material.
      var time = Time.deltaTime;
      while (time < animationTime && _shieldMaterial != null)
      {
         var animationkey = time / animationTime;
         var slice = _sliceAnimationCurve.Evaluate(animationkey);

         // Disappearing plays the same curve mirrored, so the shield ends near 1 - curve(1).
         if (!isAppearing)
            slice = 1 - slice;
         
         _shieldMaterial.SetFloat("_Slice",slice);
         await Observable.NextFrame();
         time += Time.deltaTime;
      }
   }
}
}
