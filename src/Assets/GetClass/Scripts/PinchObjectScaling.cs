/*
 * Scales its own object uniformly from a two-finger pinch, when an outside caller forwards touch
 * events to touchDown, dragging and touchUp. touchDown counts fingers and records the starting
 * distance once two are down. dragging turns each change in finger distance into a multiplicative
 * scale step, limited to a z range. touchUp clears the finger state.
 */
using UnityEngine;

namespace autoRun{
public class PinchObjectScaling : MonoBehaviour{
    /// <summary>
    /// Bounds checked against the z component of the scale. With both left at 0, only a step that
    /// results in exactly 0 passes.
    /// </summary>
    public float scaleMin = 0.0f;
    public float scaleMax = 0.0f;

    private bool isTouchDown_1nd = false;
    private bool isTouchDown_2nd = false;
    public bool isActive = true;

    private float firstDistance;
    private float newDistance;

    private float beforeDistance;
    private float newPlusDistance;
    private float totalPlusDistance;

    private Transform selfT;

    /// <summary>
    /// Counts calls as first and second finger. Scaling arms only when both flags are set and Unity
    /// reports at least two touches.
    /// </summary>
    public void touchDown(){
        if(isTouchDown_1nd == false){
            isTouchDown_1nd = true;
        }else if(isTouchDown_2nd == false){
            isTouchDown_2nd = true;
        }

        if(isTouchDown_1nd && isTouchDown_2nd && Input.touchCount >= 2){
            isActive = true;

            Touch touchP1 = Input.GetTouch(0);//指1本目のタッチデータ
            Touch touchP2 = Input.GetTouch(1);//指2本目のタッチデータ
            firstDistance = Vector2.Distance(touchP1.position, touchP2.position);//指2本のベクトルを計算
            beforeDistance = firstDistance;
            newDistance = 0.0f;
            newPlusDistance = 0.0f;
            totalPlusDistance = 0.0f;
        } 
    }

    /// <summary>
    /// Works only while isActive and two touches exist, using touches 0 and 1.
    /// </summary>
    public void dragging(){
        if(isActive && Input.touchCount >= 2){
            Touch touchP1 = Input.GetTouch(0);//指1本目のタッチデータ
            Touch touchP2 = Input.GetTouch(1);//指2本目のタッチデータ
            newDistance = Vector2.Distance(touchP1.position, touchP2.position);//指2本のベクトルを計算
            newPlusDistance = beforeDistance - newDistance;
            totalPlusDistance = firstDistance - newDistance;
            // Worked example: with beforeDistance = 300 and newDistance = 350, the step is -0.1,
            // so the factor is 1.1 and spreading the fingers enlarges the object by 10%.
            float plusScale = (beforeDistance - newDistance) / 500.0f;
            if(plusScale != 0.0f){
                plusScale = 1.0f - plusScale;
                Vector3 newScale = selfT.localScale;
                newScale = newScale * plusScale;
                // A rejected step leaves beforeDistance unchanged, so later steps are measured
                // from the last accepted distance.
                if(scaleMin <= newScale.z && newScale.z <= scaleMax){
                    transform.localScale = newScale;
                    beforeDistance = newDistance;
                }
            }
        }
    }

    /// <summary>
    /// With one finger left, only the second finger is cleared, so the next touchDown can arm the
    /// pinch again. isActive always drops.
    /// </summary>
    public void touchUp(){
        if(Input.touchCount == 1){
            isTouchDown_2nd = false;
        }else if(Input.touchCount == 0){
            isTouchDown_1nd = false;
            isTouchDown_2nd = false;
        }
        isActive = false;
    }

//Start
    private void Start () {
        selfT = gameObject.transform;
    }
}
}
