/*
 * Holds inspector-assigned references for the specialGame scene: managers, a full-screen cover, a
 * text frame, a button, and three sa_ text objects. It also holds twenty-one trump objects, each
 * with a RotateStage and a Back object, and six tf_ packs, four of them with a text object. The
 * class has no logic of its own. Being in the specialGame namespace, it shares its name with
 * buildStore.GetHierarchy without clashing.
 */
using UnityEngine;

namespace specialGame
{
	public class GetHierarchy : MonoBehaviour
	{

		/// <summary>
		/// An unassigned slot stays null in Unity, so any slot a script reads must be filled in the
		/// scene.
		/// </summary>
		public GameObject mainCamera;
		public GameObject eventManagerObject;
		public GameObject getClassObject;
		public GameObject audioListObject;
		public GameObject blackFullCover_01;
		public GameObject textFrame_L;
		public GameObject backToShoppingBtn;

		public GameObject sa_RankingNumberText;
		public GameObject sa_DiamondStockText;
		public GameObject sa_GoldMedalStockText;

		/// <summary>
		/// The cards are twenty-one separate fields rather than an array, so code reaching card n
		/// has to pick the field by name. The number in each name matches the _RotateStage and Back
		/// fields with the same number.
		/// </summary>
		public GameObject trump_01;
		public GameObject trump_02;
		public GameObject trump_03;
		public GameObject trump_04;
		public GameObject trump_05;
		public GameObject trump_06;
		public GameObject trump_07;
		public GameObject trump_08;
		public GameObject trump_09;
		public GameObject trump_10;
		public GameObject trump_11;
		public GameObject trump_12;
		public GameObject trump_13;
		public GameObject trump_14;
		public GameObject trump_15;
		public GameObject trump_16;
		public GameObject trump_17;
		public GameObject trump_18;
		public GameObject trump_19;
		public GameObject trump_20;
		public GameObject trump_21;

		/// <summary>
		/// One rotate stage per card, numbered 01 to 21 like the trump fields.
		/// </summary>
		public GameObject trump_01_RotateStage;
		public GameObject trump_02_RotateStage;
		public GameObject trump_03_RotateStage;
		public GameObject trump_04_RotateStage;
		public GameObject trump_05_RotateStage;
		public GameObject trump_06_RotateStage;
		public GameObject trump_07_RotateStage;
		public GameObject trump_08_RotateStage;
		public GameObject trump_09_RotateStage;
		public GameObject trump_10_RotateStage;
		public GameObject trump_11_RotateStage;
		public GameObject trump_12_RotateStage;
		public GameObject trump_13_RotateStage;
		public GameObject trump_14_RotateStage;
		public GameObject trump_15_RotateStage;
		public GameObject trump_16_RotateStage;
		public GameObject trump_17_RotateStage;
		public GameObject trump_18_RotateStage;
		public GameObject trump_19_RotateStage;
		public GameObject trump_20_RotateStage;
		public GameObject trump_21_RotateStage;

		/// <summary>
		/// One Back object per card, also numbered 01 to 21.
		/// </summary>
		public GameObject trump_Back_01;
		public GameObject trump_Back_02;
		public GameObject trump_Back_03;
		public GameObject trump_Back_04;
		public GameObject trump_Back_05;
		public GameObject trump_Back_06;
		public GameObject trump_Back_07;
		public GameObject trump_Back_08;
		public GameObject trump_Back_09;
		public GameObject trump_Back_10;
		public GameObject trump_Back_11;
		public GameObject trump_Back_12;
		public GameObject trump_Back_13;
		public GameObject trump_Back_14;
		public GameObject trump_Back_15;
		public GameObject trump_Back_16;
		public GameObject trump_Back_17;
		public GameObject trump_Back_18;
		public GameObject trump_Back_19;
		public GameObject trump_Back_20;
		public GameObject trump_Back_21;

		/// <summary>
		/// A tf_ pack that has a text object is followed directly by it: the DYP, GD, GGM and OMT
		/// texts follow their packs, while ChooseCard and EndGame have none.
		/// </summary>
		public GameObject tf_DoYouPlayPack;
		public GameObject tf_DYP_TicketStockText;

		public GameObject tf_ChooseCardPack;

		public GameObject tf_GetDiamondPack;
		public GameObject tf_GD_NumberText;

		public GameObject tf_GetGoldMedalPack;
		public GameObject tf_GGM_NumberText;

		public GameObject tf_OneMoreTimePack;
		public GameObject tf_OMT_TicketStockText;

		public GameObject tf_EndGamePack;
	}
}
