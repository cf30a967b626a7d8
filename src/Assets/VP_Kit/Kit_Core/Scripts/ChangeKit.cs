/*
 * Static conversion helpers: a Vector3 to and from a '^'-separated string, a Color with a replaced
 * alpha, an in-place list shuffle, and integer-to-string with zero padding.
 */
using UnityEngine;

using System.Collections.Generic;

public class ChangeKit : MonoBehaviour {

    /** 実数タイプの変換関連 */
    /** ベクトル3 を string に */
    public static string toString (Vector3 vec3){

        // The parts are joined with '^' so parseToVector3 can split them back; e.g. (1, 0, -2)
        // becomes "1^0^-2".
        string answer_string = vec3.x.ToString () + "^" + vec3.y.ToString () + "^" + vec3.z.ToString (); 

        return answer_string;

    }

    /** ベクトル3 を string から */
    public static Vector3 parseToVector3 (string str){

        // Needs at least three parts, or indexing throws; parts past the third are ignored.
        string[] numberStr = str.Split (new char[]{ '^' });

        Vector3 answer_vec3 = new Vector3 (float.Parse (numberStr[0]), float.Parse (numberStr [1]), float.Parse (numberStr [2]));

        return answer_vec3;

    }

    /** アルファ不要なカラーから透明度付きカラーへ */
    public static Vector4 alphaOfcolor (Color color, float alpha){

        Vector4 answerColor = new Vector4 (color.r, color.g, color.b, alpha);

        return answerColor;

    }

    /** 複数タイプの変換関連 */
    /** リストの順番をシャッフルする */
    public static void shuffleTheList<T> (List <T> list){

        if (list.Count > 1) {

            // Swaps each slot with a random slot from i to the end; Random.Range with ints
            // excludes the upper bound, so randomIndex stays within the list.
            for (int i = 0; i < list.Count; i++) {

                T temp = list [i];
                int randomIndex = UnityEngine.Random.Range (i, list.Count);

                if (i != randomIndex) {

                    list [i] = list [randomIndex];
                    list [randomIndex] = temp;

                }

            }

        }

    }

    /** char,int,floatの変換関連 */
    /** ケタ固定なしの文字列変換 */
    public static string intToString (int changeNum){

        return changeNum.ToString ();

    }

    /** ケタ固定の文字列変換（3桁までサポート） */
    public static string intToString (int changeNum, int digitsNum){

        System.Text.StringBuilder sb = new System.Text.StringBuilder ();

        // The hundreds digit is written first, then the last two digits. E.g. 7 with 3 digits
        // gives "0", then "07", so "007"; 345 gives "3", remainder 45, so "345".
        if (digitsNum >= 3) {

            if (changeNum < 100) {

                sb.Append ("0");

            } else {
                    
                // Tries 900 down to 100 and takes only one hundreds digit. E.g. 1234 appends "9"
                // and leaves 334, giving "9334" before the trim below.
                for (int i = 9; i > 0; i--) {

                    int cent = i * 100;

                    if (changeNum >= cent) {
                        sb.Append (i.ToString());
                        changeNum = changeNum - cent;
                        break;
                    }

                }

            }

        }

        if (digitsNum >= 2) {

            if (changeNum < 10) {

                sb.Append ("0");
                sb.Append (changeNum.ToString ());

            } else {

                sb.Append (changeNum.ToString ());

            }

        } else {

            sb.Append (changeNum.ToString ());

        }

        string answer;

        string str = sb.ToString ();
        int length = str.Length;

        // Keeps the rightmost digitsNum characters; e.g. "9334" with 3 digits becomes "334", and
        // 123 with 2 digits becomes "23".
        if (length > digitsNum) {

            Debug.Log ("ERROR! ChangeKit : Answer is exceeded the number of digits");

            int start = length - digitsNum;

            answer = str.Substring (start, digitsNum);

        } else {
                
            answer = str;
                    
        }

        return answer;

    }

}
