/*
 * Tracks whether any camera renders this object, using Unity's visibility callbacks on its
 * Renderer. It reads true until the first callback reports otherwise.
 */
using UnityEngine;

/// <summary>
/// いずれかのカメラでレンダリングされているかを判定
/// </summary>
public class ReflectedCameraChecker : MonoBehaviour
{

    public bool isReflected = true;

    void OnBecameVisible(){
        if(!isReflected){
            isReflected = true;
        }
    }

    void OnBecameInvisible(){
        if(isReflected){
            isReflected = false;
        }
    }

}
