/*
 * Static yes/no checks for the environment and for geometry: system language, network
 * availability, whether a time is already past, and whether a point lies inside a RectTransform's
 * box. The box can optionally be widened per side.
 */
using UnityEngine;


public class CheckKit : MonoBehaviour {

    /** 日本語状態かチェック */
    public static bool isJapaneseSystem{
        get{

            bool check = false;

            if (Application.systemLanguage == SystemLanguage.Japanese) {
                check = true;
            } else {
                check = false;
            }

            return check;
        }

    }

    /** オンラインかチェック */
    public static bool isNetWork_Online{
        get{

            bool check = true;

            // Any reachability other than NotReachable, carrier or local network, counts as
            // online.
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                check = false;
            } else {
                check = true;
            }

            return check;
        }
    }

    /** 日時が比較日時より過去、古いか */
    public static bool isOldTimeThanNow(System.DateTime date){

        bool check = false;

        // Compares against local time; a date equal to now counts as not old.
        if (date < System.DateTime.Now) {
            check = true;
        } else {
            check = false;
        }

        return check;

    }

    /** ポイントがRectTransform内に収まっているか */
    public static bool isOverlapToRectT(Vector2 point, RectTransform rectT){

        bool check = false;

        // Half of sizeDelta times the world scale gives the distance from the pivot to each edge.
        // The box is centred on position, so it matches the drawn rect only with a centred pivot
        // and non-stretched anchors.
        float tmpScaleX = rectT.lossyScale.x;
        float tmpScaleY = rectT.lossyScale.y;

        // 左
        float flag_left = rectT.sizeDelta.x / 2 * tmpScaleX;
        // 右
        float flag_right = rectT.sizeDelta.x / 2 * tmpScaleX;
        // 上
        float flag_upper = rectT.sizeDelta.y / 2 * tmpScaleY;
        // 下
        float flag_lower = rectT.sizeDelta.y / 2 * tmpScaleY;

        // Edges are inclusive. E.g. position (100,50), sizeDelta (40,20), scale 1 accepts x in
        // 80..120 and y in 40..60. The point must be in the same space as rectT.position.
        if (rectT.position.x - flag_left <= point.x) {
            if (rectT.position.x + flag_right >= point.x) {
                if (rectT.position.y - flag_lower <= point.y) {
                    if (rectT.position.y + flag_upper >= point.y) {
                        check = true;
                    }
                }
            }
        }

        return check;

    }

    /** ポイントがRectTransform内に収まっているか (margin設定可) */
    public static bool isOverlapToRectT(Vector2 point, RectTransform rectT, float marginOfLeft, float marginOfRight, float marginOfUpper,float marginOfLower){

        bool check = false;

        // 左
        float flag_left = rectT.sizeDelta.x / 2 * rectT.lossyScale.x;
        // 右
        float flag_right = rectT.sizeDelta.x / 2 * rectT.lossyScale.x;
        // 上
        float flag_upper = rectT.sizeDelta.y / 2 * rectT.lossyScale.y;
        // 下
        float flag_lower = rectT.sizeDelta.y / 2 * rectT.lossyScale.y;

        // Each margin pushes its side outward by that many world units; a negative margin pulls it
        // in. E.g. marginOfLeft 10 moves the left edge from 80 to 70.
        if (rectT.position.x - flag_left - marginOfLeft <= point.x) {
            if (rectT.position.x + flag_right + marginOfRight >= point.x) {
                if (rectT.position.y - flag_lower - marginOfLower <= point.y) {
                    if (rectT.position.y + flag_upper + marginOfUpper >= point.y) {
                        check = true;
                    }
                }
            }
        }

        return check;

    }

}
