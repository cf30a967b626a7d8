using UnityEngine;
using System.Linq;//this using is need to use Linq.
using System.Text;//need to use StringBuilder
using buildStore;
using static buildStore.CharaKit;
using static buildStore.HallKit;
namespace shopping
{
/// <summary>
/// Holds the sound effect assets set in the inspector, one field per effect.
/// </summary>
public class AudioList : MonoBehaviour
{
    public AudioMaterial pikonSE01;
    public AudioMaterial ngSE01;
    public AudioMaterial getGoldCoinSE01;
    public AudioMaterial diamondSE01;
}
}//shopping
