using UnityEngine;
using System.Linq;//this using is need to use Linq.
using System.Text;//need to use StringBuilder
using buildStore;
using buildStore.CharaKit;
using FurnitureKit;
using FloorKit;
using buildStore.HallKit;
using PipiKit;
using ShrubKit;
using StepKit;
using WallKit;
using ObstacleChip;// for use destroy obstacle system.
using afSimpleActions;
namespace shopping
{
public class AudioList : MonoBehaviour
{
    public AudioMaterial pikonSE01;
    public AudioMaterial ngSE01;
    public AudioMaterial getGoldCoinSE01;
    public AudioMaterial diamondSE01;
}
}//shopping
