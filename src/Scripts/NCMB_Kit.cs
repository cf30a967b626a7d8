/*
 * Runs one online operation at a time against the NCMB data store: refreshing the player's own
 * ranking record and rank, loading the top and nearby ranking lists, fetching another player's
 * shop by id or at random, appending a message to another player's record, and registering an
 * invitation. Each public entry point checks the busy flag and the network, sets route,
 * currentStep and finalStep, then starts with createNewID (no stored account) or login. From there
 * the async callbacks chain through runAfterCreateID and runAfterLogin into the route's own
 * method. Callers get no return value; they poll isRunning, currentStep against finalStep, result
 * and memorizeUserClass. Other players add friendship points, visits, messages and invitations to
 * a shared record, and its owner drains them into local UserData on the next rank update.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine.SceneManagement;
using NCMB;

/// <summary>
/// All members are static, so the state lives on the class and not on a component instance; only
/// one operation can be in flight across the whole app.
/// </summary>
public class NCMB_Kit : MonoBehaviour {

    /// <summary>
    /// Outcome of the last run. Completion, Failure and OffLine are assigned in this class. The
    /// value is only written when a run ends or is refused offline, so it keeps the previous
    /// outcome while a new run is in progress.
    /// </summary>
    public enum ResultType {
        Completion = 0,
        Failure,
        OffLine,
        NotUpDate
    }
    /// <summary>
    /// Names the operation in flight; runAfterLogin dispatches on it, and every finishing callback
    /// resets it to None.
    /// </summary>
    enum RouteType {
        None = 0,
        UpdateMyRank,
        UpdateRanking,
        GetUserClass,
        GetUserClassAtRandom,
        SendMessage,
        RegisteredTheInvitation
    }

    /// <summary>
    /// Local copy of one remote record, filled by getUserClassFromNCMB or
    /// getUserClassAtRandomFromNCMB and handed out through memorizeUserClass.
    /// </summary>
    public struct UserClass {
        public string id;
        public string nickName;
        public string shopName;
        public string faceIconName;
        public int totalSales;
        public int rank;
        public int storeSize_x;
        public int storeSize_z;
        public string hallCode;
        public string wallCode;
        public string floorCode;
        public string railCode_01;
        public string railCode_02;
        public string railCode_03;
        public string railCode_04;
        public string railCode_05;
        public string railCode_06;
        public string railCode_07;
        public string railCode_08;
        public string decoCode;
        public string charaCode;
        /// <summary>
        /// Parsed with the invariant culture from the AppVer column, which upDateMyRankingScore
        /// stores as an invariant-culture string.
        /// </summary>
        public float appVer;
    }

    /// <summary>
    /// Read by the callbacks after login to choose the next step, so it must be set before
    /// createNewID or login starts.
    /// </summary>
    static RouteType route = RouteType.None;

    /// <summary>
    /// Progress counters: finalStep is the expected step count and currentStep rises by one as each
    /// async stage succeeds. For UpdateRanking with a new account the seven increments are create,
    /// login, score write, rank count, total count, top list and close list; an existing account
    /// skips creation and reaches 6. UpdateMyRank stops after the rank count.
    /// </summary>
    public static int finalStep;
    public static int currentStep;
    public static ResultType result;
    /// <summary>
    /// Output of the two fetch routes; it is only replaced when a record is found and accepted.
    /// </summary>
    public static UserClass memorizeUserClass;

    /// <summary>
    /// Busy flag set by the entry points before any async call and cleared by the callbacks when a
    /// run ends, on both success and error paths, so a second request made meanwhile is logged and
    /// dropped.
    /// </summary>
    static bool isRunning_ = false;
    public static bool isRunning {
        get {
            return (isRunning_);
        }
    }

    /// <summary>
    /// Name of the data store class that holds one record per player, keyed by the ID column.
    /// </summary>
    const string DEF_UserClass = "UserClass";
    /// <summary>
    /// Target id and message text saved by the entry points, because login's callback is the
    /// earliest point that can use them.
    /// </summary>
    static string memorizeId;
    static string memorizeMessage;

    /// <summary>
    /// Column names of the remote record. The same constants are used for writing and reading, so
    /// renaming one would leave existing records stored under the old name.
    /// </summary>
    const string DEF_UC_FIELD_OsType = "OsType";
    const string DEF_UC_FIELD_ID = "ID";
    const string DEF_UC_FIELD_NickName = "NickName";
    const string DEF_UC_FIELD_ShopName = "ShopName";
    const string DEF_UC_FIELD_FaceIcon = "FaceIcon";
    const string DEF_UC_FIELD_TotalSales = "TotalSales";
    const string DEF_UC_FIELD_StoreSize_x = "StoreSize_x";
    const string DEF_UC_FIELD_StoreSize_z = "StoreSize_z";
    const string DEF_UC_FIELD_HallCode = "HallCode";
    const string DEF_UC_FIELD_WallCode = "WallCode";
    const string DEF_UC_FIELD_FloorCode = "FloorCode";
    const string DEF_UC_FIELD_RailCode_01 = "RailCode01";
    const string DEF_UC_FIELD_RailCode_02 = "RailCode02";
    const string DEF_UC_FIELD_RailCode_03 = "RailCode03";
    const string DEF_UC_FIELD_RailCode_04 = "RailCode04";
    const string DEF_UC_FIELD_RailCode_05 = "RailCode05";
    const string DEF_UC_FIELD_RailCode_06 = "RailCode06";
    const string DEF_UC_FIELD_RailCode_07 = "RailCode07";
    const string DEF_UC_FIELD_RailCode_08 = "RailCode08";
    const string DEF_UC_FIELD_DecoCode = "DecoCode";
    const string DEF_UC_FIELD_CharaCode = "CharaCode";
    const string DEF_UC_FIELD_AppVer = "AppVer";
    /// <summary>
    /// These four columns act as an inbox: other players add to them and the owner moves their
    /// contents into UserData and resets them in upDateMyRankingScore.
    /// </summary>
    const string DEF_UC_FIELD_FriendshipPoint = "FriendshipPoint";
    const string DEF_UC_FIELD_VisitHistory = "VisitHistory";
    const string DEF_UC_FIELD_Message = "Message";
    const string DEF_UC_FIELD_Invitation = "Invitation";


    //**************************************
	// ランキング更新
	//**************************************
	public static void updateMyRank(){
		// Busy guard: a call during a run is only logged and leaves result untouched, unlike the
		// offline branch below.
		if (isRunning) {
			MakeKit.log ("ERROR! NCMB_Kit : Now Running");
			return;	//リターン
		}
        if(!CheckKit.isNetWork_Online){
            result = ResultType.OffLine;
            MakeKit.log("ERROR! NCMB_Kit : NetWork is OFFLINE");
            return; //リターン
        }
        // The flag is set before the first async call so that a repeat call made before the
        // callback runs is already refused.
        isRunning_ = true;
		route = RouteType.UpdateMyRank;
		currentStep = 0;
        // Without a stored account, one is signed up first, which adds one step to the count.
        if (!UserData.isHaveID_OfNCMB) {
			finalStep = 7;
			createNewID();
		} else {
			finalStep = 6;
			login();
		}
	}
	/// <summary>
	/// Same start as updateMyRank, but after the rank count the chain goes on to the total count,
	/// the top-25 list and the nearby list.
	/// </summary>
	public static void updateRankingData(){
		if(isRunning){
			MakeKit.log("ERROR! NCMB_Kit : Now Running");
			return;  //リターン
		}
        if(!CheckKit.isNetWork_Online){
            result = ResultType.OffLine;
            MakeKit.log("ERROR! NCMB_Kit : NetWork is OFFLINE");
            return;  //リターン
        }
        isRunning_ = true;
		route = RouteType.UpdateRanking;
		currentStep = 0;
        if (!UserData.isHaveID_OfNCMB) {
			finalStep = 7;
			createNewID();
		} else {
			finalStep = 6;
			login();
		}
	}

	//**************************************
	// ランキング参照・訪問とメッセージ送信
	//**************************************
	public static void getUserClass(string id){
		// Fetches the record whose ID column equals id and records a visit on it; finalStep 2
		// covers login plus the fetch.
		if(isRunning){
			MakeKit.log("ERROR! NCMB_Kit : Now Running");
			return; //リターン
        }
        if (!CheckKit.isNetWork_Online) {
            result = ResultType.OffLine;
            MakeKit.log("ERROR! NCMB_Kit : NetWork is OFFLINE");
            return;  //リターン
        }
        isRunning_ = true;
        route = RouteType.GetUserClass;
        currentStep = 0;
        finalStep = 2;
        // Kept statically because runAfterLogin does not receive the target id.
        memorizeId = id;
        login();
    }
    /// <summary>
    /// Picks a random position in the sales order, bounded by UserData.totalUserNumberOfRanking,
    /// which is only filled by an earlier updateRankingData run.
    /// </summary>
    public static void getUserClassAtRandom() {
        if (isRunning) {
            MakeKit.log("ERROR! NCMB_Kit : Now Running");
            return; //リターン
        }
        if (!CheckKit.isNetWork_Online) {
            result = ResultType.OffLine;
            MakeKit.log("ERROR! NCMB_Kit : NetWork is OFFLINE");
            return;  //リターン
        }
        isRunning_ = true;
        route = RouteType.GetUserClassAtRandom;
        currentStep = 0;
        finalStep = 2;
        login();
    }

    /// <summary>
    /// Appends text to the target's Message column; both arguments are kept statically until
    /// login's callback reaches sendMessageToUserClassOfNCMB.
    /// </summary>
    public static void sendMessage(string toID, string text) {
        if (isRunning) {
			MakeKit.log("ERROR! NCMB_Kit : Now Running");
			return; //リターン
        }
        if (!CheckKit.isNetWork_Online) {
            result = ResultType.OffLine;
            MakeKit.log("ERROR! NCMB_Kit : NetWork is OFFLINE");
            return;  //リターン
        }
        isRunning_ = true;
		route = RouteType.SendMessage;
		currentStep = 0;
		finalStep = 2;
		memorizeId = toID;
        memorizeMessage = text;
		login();
	}
	/// <summary>
	/// Increases the target's invitation counter and may add the target to the local friend list.
	/// </summary>
	public static void registeredTheInvitation(string toID){
		if(isRunning){
			MakeKit.log("ERROR! NCMB_Kit : Now Running");
			return; //リターン
		}
        if(!CheckKit.isNetWork_Online){
            result = ResultType.OffLine;
            MakeKit.log("ERROR! NCMB_Kit : NetWork is OFFLINE");
            return;  //リターン
        }
        isRunning_ = true;
        route = RouteType.RegisteredTheInvitation;
		currentStep = 0;
		finalStep = 2;
		memorizeId = toID;
		login();
	}


	/// <summary>
	/// 新しくIDを作ります
	/// </summary>
	static void createNewID(){
        // Builds the login name and password locally, signs up, and only on success saves the pair
        // and continues the chain.
        MakeKit.log("NCMB_Kit : Start create online ID.");

        //ユニークなIDを作る
        string newID = string.Empty;
		// The name is month, day, 12-hour hour and minute, with a MakeKit.randomString_Once piece
		// between each pair; at 14:05 on 3 March the fixed parts are 03, 03, 02 and 05, so
		// uniqueness depends on the random pieces.
		DateTime nowTime = DateTime.Now;
		newID = nowTime.ToString ("MM") + MakeKit.randomString_Once(true) +
			nowTime.ToString ("dd") + MakeKit.randomString_Once(true) + 
			nowTime.ToString ("hh") + MakeKit.randomString_Once(true) + 
			nowTime.ToString ("mm");

        //新しいパスワードを作る
        string newPass = string.Empty;
        // The password is six MakeKit.randomString_Once pieces followed by a four-digit number.
        string tempChar01 = MakeKit.randomString_Once(true) + MakeKit.randomString_Once(true) + MakeKit.randomString_Once(true) +
						MakeKit.randomString_Once(true) + MakeKit.randomString_Once(true) + MakeKit.randomString_Once(true);
        // Four bytes from the cryptographic generator are read as one unsigned integer for the
        // numeric part of the password.
        byte[] ranBytes = new byte[4];
        using (System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider()) {
            rng.GetBytes(ranBytes);
        }
        // The modulo gives 0..8998, so the number is 1000..9998; a raw value of 9000 gives 9000 %
        // 8999 = 1, that is 1001.
        int ranInt = 1000 + (int)(BitConverter.ToUInt32(ranBytes, 0) % 8999);
		string tempChar02 = ranInt.ToString();
        newPass = tempChar01 + tempChar02;

        MakeKit.log("NCMB_Kit : Create Online ID = " + newID);

        // NCMBUser.SignUpAsync reports through the callback; a non-null exception means the
        // account was not created.
        NCMBUser nUser = new NCMBUser();
		nUser.UserName = newID;
		nUser.Password = newPass;
		nUser.SignUpAsync ((NCMBException e) => {
            // On failure the run ends here; the network is checked again so that a connection lost
            // during the call is reported as OffLine rather than Failure.
            if (e != null){
                MakeKit.log("ERROR! NCMB_Kit : Can not create Online ID.");
                MakeKit.log("ERROR is ... " + e.ErrorMessage);
                isRunning_ = false;
                route = RouteType.None;
                if(!CheckKit.isNetWork_Online){
                    result = ResultType.OffLine;
                }
                else{
                    result = ResultType.Failure;
                }
            }else{
                // The credentials are saved before runAfterCreateID because login reads them from
                // these same PlayerPrefs keys straight after.
                AES_Kit.saveToPlayerPrefs (UserData.KEY_NCMB_LoginID_AES, newID);
				AES_Kit.saveToPlayerPrefs (UserData.KEY_NCMB_LoginPass_AES, newPass);
                MakeKit.log("NCMB_Kit : Success create Online ID.");
                runAfterCreateID();
            }
		});
	}
	/// <summary>
	/// Counts the sign-up step. Only the two ranking routes call createNewID, so only they continue
	/// to login here.
	/// </summary>
	static void runAfterCreateID(){
        currentStep++;
		if(route == RouteType.UpdateRanking || route == RouteType.UpdateMyRank){
			login();
        }
	}



	/// <summary>
	/// Ensures a session, then hands the stored login name to runAfterLogin, which uses it as the
	/// record's ID for ranking routes.
	/// </summary>
	static void login(){
        MakeKit.log("NCMB_Kit : Start login.");
        // An existing NCMBUser.CurrentUser session is reused without a network call, but the id
        // passed on still comes from the saved PlayerPrefs value.
        if (NCMBUser.CurrentUser != null) {
            //すでにログイン済み
            MakeKit.log("NCMB_Kit : Already logged in.");
            runAfterLogin(AES_Kit.loadStringFromPlayerPrefs(UserData.KEY_NCMB_LoginID_AES));
        } else {
			//ログインしていなかったらログインを実行
			string loginID = AES_Kit.loadStringFromPlayerPrefs(UserData.KEY_NCMB_LoginID_AES);
			string loginPASS = AES_Kit.loadStringFromPlayerPrefs(UserData.KEY_NCMB_LoginPass_AES);
            NCMBUser.LogInAsync(loginID, loginPASS,(NCMBException e) => {
				if(e != null){
                    MakeKit.log("ERROR! NCMB_Kit : Can't Login = " + e.ErrorMessage);
                    isRunning_ = false;
                    route = RouteType.None;
                    if(!CheckKit.isNetWork_Online){
                        result = ResultType.OffLine;
                    }
                    else{
                        result = ResultType.Failure;
                    }
				}else{
                    MakeKit.log("UserData : Successful login.");
                    // The name used to log in becomes the ID column value for the player's own
                    // record.
                    runAfterLogin(loginID);
				}
			});
		}
	}
	/// <summary>
	/// Counts the login step and sends the run to the method for the current route; only the
	/// ranking routes use id, the others target memorizeId.
	/// </summary>
	static void runAfterLogin(string id){
        currentStep++;
        if (route == RouteType.UpdateRanking || route == RouteType.UpdateMyRank) {
            upDateMyRankingScore(id);
        } else if (route == RouteType.GetUserClass) {
			getUserClassFromNCMB(memorizeId);
        } else if (route == RouteType.GetUserClassAtRandom) {
            getUserClassAtRandomFromNCMB();
        } else if (route == RouteType.SendMessage) {
			sendMessageToUserClassOfNCMB(memorizeId);
		} else if (route == RouteType.RegisteredTheInvitation) {
			registeredTheInvitationToUserClassOfNCMB(memorizeId);
		}
	}



	/// <summary>
	/// Upserts the player's own record with current shop data, moves any inbox contents into
	/// UserData, then goes on to the rank count.
	/// </summary>
	static void upDateMyRankingScore(string id){
        MakeKit.log("NCMB_Kit : Start update my ranking score.");

		// All values are captured now, before the query, so the record gets the state as it was
		// when the update started.
		string nickName = UserData.myNickNameForOnline;
		string shopName = UserData.myShopNameForOnline;
		string iconName = UserData.myIconNameForOnline;
		int totalSales = UserData.totalSalesScoreForRanking;
		int storeSize_x = UserData.storeSize_x;
		int storeSize_z = UserData.storeSize_z;
		// Layout collections are turned into strings with AES_Kit.convertToStringForSave; the
		// fetch methods return them unconverted in UserClass.
		string hallCode = AES_Kit.convertToStringForSave(UserData.hallLayoutDict);
		string wallCode = AES_Kit.convertToStringForSave(UserData.wallLayoutDict);
		string floorCode = AES_Kit.convertToStringForSave(UserData.floorLayoutDict);
		string railCode01 = AES_Kit.convertToStringForSave(UserData.railLayoutList01);
		string railCode02 = AES_Kit.convertToStringForSave(UserData.railLayoutList02);
		string railCode03 = AES_Kit.convertToStringForSave(UserData.railLayoutList03);
		string railCode04 = AES_Kit.convertToStringForSave(UserData.railLayoutList04);
		string railCode05 = AES_Kit.convertToStringForSave(UserData.railLayoutList05);
		string railCode06 = AES_Kit.convertToStringForSave(UserData.railLayoutList06);
		string railCode07 = AES_Kit.convertToStringForSave(UserData.railLayoutList07);
		string railCode08 = AES_Kit.convertToStringForSave(UserData.railLayoutList08);
		string decoCode = AES_Kit.convertToStringForSave(UserData.decoLayoutList);
		string charaCode = AES_Kit.convertToStringForSave(UserData.charaLayoutList);
        float appVer = UserData.nowVersionOfApp;

		// Looks up this player's own record by its ID column.
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(DEF_UserClass);
		query.WhereEqualTo (DEF_UC_FIELD_ID, id);
		query.FindAsync ((List<NCMBObject> objList, NCMBException e) =>{
			//FindAsyncの完了時に行う処理をここに記述
			if(e != null){
				MakeKit.log ("ERROR ! NCMB_Kit : Not found Ranking Class");
				isRunning_ = false;
				route = RouteType.None;
				if(!CheckKit.isNetWork_Online){
					result = ResultType.OffLine;
				}
				else{
					result = ResultType.Failure;
				}
			}else{
				// No record yet: a new one is created with the shop fields and an empty inbox.
				if(objList.Count == 0){
					//情報がセーブされていないので新規にオブジェクトを作って保存
                    MakeKit.log("NCMB_Kit : Not found my field of Ranking");

					//新しいオブジェクトの宣言
					NCMBObject obj = new NCMBObject(DEF_UserClass);
					//情報をセットする新しいObjを追加
					obj.Add(DEF_UC_FIELD_ID, id);
					obj.Add(DEF_UC_FIELD_NickName, nickName);
					obj.Add(DEF_UC_FIELD_ShopName, shopName);
					obj.Add(DEF_UC_FIELD_FaceIcon, iconName);
					obj.Add(DEF_UC_FIELD_TotalSales, totalSales);
					obj.Add(DEF_UC_FIELD_StoreSize_x, storeSize_x);
					obj.Add(DEF_UC_FIELD_StoreSize_z, storeSize_z);
					obj.Add(DEF_UC_FIELD_HallCode, hallCode);
					obj.Add(DEF_UC_FIELD_WallCode, wallCode);
					obj.Add(DEF_UC_FIELD_FloorCode, floorCode);
					obj.Add(DEF_UC_FIELD_RailCode_01, railCode01);
					obj.Add(DEF_UC_FIELD_RailCode_02, railCode02);
					obj.Add(DEF_UC_FIELD_RailCode_03, railCode03);
					obj.Add(DEF_UC_FIELD_RailCode_04, railCode04);
					obj.Add(DEF_UC_FIELD_RailCode_05, railCode05);
					obj.Add(DEF_UC_FIELD_RailCode_06, railCode06);
					obj.Add(DEF_UC_FIELD_RailCode_07, railCode07);
					obj.Add(DEF_UC_FIELD_RailCode_08, railCode08);
					obj.Add(DEF_UC_FIELD_DecoCode, decoCode);
					obj.Add(DEF_UC_FIELD_CharaCode, charaCode);
					// Invariant culture keeps the decimal point fixed, so 1.5 is never saved as
					// "1,5" and float.Parse with the invariant culture can read it back.
					obj.Add(DEF_UC_FIELD_AppVer, appVer.ToString(CultureInfo.InvariantCulture));

					// The inbox columns start at zero or empty so that the adding code in the
					// other methods finds values it can convert.
					obj.Add (DEF_UC_FIELD_FriendshipPoint, 0);
					obj.Add (DEF_UC_FIELD_VisitHistory, string.Empty);
					obj.Add (DEF_UC_FIELD_Message, string.Empty);
					obj.Add (DEF_UC_FIELD_Invitation, 0);
					// The platform tag is written on both create and update.
					if (BodyInformation.isPlaying_iOS) {
						obj.Add (DEF_UC_FIELD_OsType, "IOS");
					} else {
						obj.Add (DEF_UC_FIELD_OsType, "AND");
					}

					//新しい情報をデータストアに保存
					obj.SaveAsync();
				}else{
					//情報が保存されているので、その情報を変更してデータストアに保存
					MakeKit.log("NCMB_Kit : Found my field of Ranking");

					// Existing record: only the first match is used, and the shop fields are
					// overwritten.
					objList[0][DEF_UC_FIELD_NickName] = nickName;
					objList[0][DEF_UC_FIELD_ShopName] = shopName;
					objList[0][DEF_UC_FIELD_FaceIcon] = iconName;
					objList[0][DEF_UC_FIELD_TotalSales] = totalSales;
					objList[0][DEF_UC_FIELD_StoreSize_x] = storeSize_x;
					objList[0][DEF_UC_FIELD_StoreSize_z] = storeSize_z;
					objList[0][DEF_UC_FIELD_HallCode] = hallCode;
					objList[0][DEF_UC_FIELD_WallCode] = wallCode;
					objList[0][DEF_UC_FIELD_FloorCode] = floorCode;
					objList[0][DEF_UC_FIELD_RailCode_01] = railCode01;
					objList[0][DEF_UC_FIELD_RailCode_02] = railCode02;
					objList[0][DEF_UC_FIELD_RailCode_03] = railCode03;
					objList[0][DEF_UC_FIELD_RailCode_04] = railCode04;
					objList[0][DEF_UC_FIELD_RailCode_05] = railCode05;
					objList[0][DEF_UC_FIELD_RailCode_06] = railCode06;
					objList[0][DEF_UC_FIELD_RailCode_07] = railCode07;
					objList[0][DEF_UC_FIELD_RailCode_08] = railCode08;
					objList[0][DEF_UC_FIELD_DecoCode] = decoCode;
					objList[0][DEF_UC_FIELD_CharaCode] = charaCode;
					objList[0][DEF_UC_FIELD_AppVer] = appVer.ToString(CultureInfo.InvariantCulture);
					if (BodyInformation.isPlaying_iOS) {
						objList[0][DEF_UC_FIELD_OsType] = "IOS";
					} else {
						objList[0][DEF_UC_FIELD_OsType] = "AND";
					}

					//フレンドシップの受け渡し
					int getFriendshipPoint = Convert.ToInt32(objList[0][DEF_UC_FIELD_FriendshipPoint]);
					if(getFriendshipPoint > 0){
						UserData.stockFriendshipPoint += getFriendshipPoint;
						objList[0][DEF_UC_FIELD_FriendshipPoint] = 0;
					}

					//訪問履歴の受け渡し
					Dictionary<string,string> blockDict = UserData.blockUserDict;
					string getOutVisitHistory = Convert.ToString(objList[0][DEF_UC_FIELD_VisitHistory]);
					if(getOutVisitHistory != string.Empty){
						List<goingOut.VisitListManager.VisitData> getinVisitList = UserData.visitHistoryList;
						// Entries are separated by ￥ and fields by ＠ (id, nickname, time); an
						// entry with any other field count is skipped.
						string[] getOutVisitStringData = getOutVisitHistory.Split('￥');
						// Each entry is inserted at index 0, so for "A＠..￥B＠.." the list becomes
						// B, A, then the older local entries: the newest appended visit comes
						// first.
						for (int dataCount = 0; dataCount < getOutVisitStringData.Length; dataCount++) {
							string[] divideChar = getOutVisitStringData[dataCount].Split('＠');
							if(divideChar.Length != 3){
								continue;	//区切りの合わない記録は読まない
							}
							goingOut.VisitListManager.VisitData oneData = new goingOut.VisitListManager.VisitData();
							oneData.id = divideChar[0];
							oneData.nickName = divideChar[1];
							oneData.timeText = divideChar[2];
							bool isBlockID = false;
							if(blockDict.Count > 0){
								foreach (KeyValuePair<string,string> kvp in blockDict) {
									if(kvp.Key == oneData.id){
										isBlockID = true;
										break;
									}
								}
							}
							if(!isBlockID){
								// Names are passed through
								// FailedWordsChecker.deleteTheMultibyteCharacter before being
								// stored locally.
								oneData.nickName = FailedWordsChecker.deleteTheMultibyteCharacter(oneData.nickName);
								getinVisitList.Insert(0, oneData);
							}
						}
						// Only the first 30 entries, the newest, are kept; with 34 entries the
						// last 4 are dropped.
						if(getinVisitList.Count > 30){
							List<goingOut.VisitListManager.VisitData> checkedVisitList = new List<goingOut.VisitListManager.VisitData>();
							for (int saveCount = 0; saveCount < 30; saveCount++) {
								checkedVisitList.Add(getinVisitList[saveCount]);
							}
							getinVisitList = checkedVisitList;
						}
						UserData.visitHistoryList = getinVisitList;

						// The remote history is cleared once imported so that the next update does
						// not import the same visits again.
						objList[0][DEF_UC_FIELD_VisitHistory] = string.Empty;
					}

					//メッセージの受け渡し
					string getOutGetMessage = Convert.ToString(objList[0][DEF_UC_FIELD_Message]);
					if(getOutGetMessage != string.Empty){
						List<goingOut.MessageBoxManager.MessageData> getinGetMessageList = UserData.messageBox;
						// Message entries use the same separators with five fields: sender id,
						// nickname, icon name, text and send time.
						string[] getOutGetMessageStringData = getOutGetMessage.Split('￥');
						for (int dataCount = 0; dataCount < getOutGetMessageStringData.Length; dataCount++) {
							string[] divideChar = getOutGetMessageStringData[dataCount].Split('＠');
							if(divideChar.Length != 5){
								continue;	//区切りの合わない記録は読まない
							}
							goingOut.MessageBoxManager.MessageData oneData = new goingOut.MessageBoxManager.MessageData();
							oneData.visitorID = divideChar[0];
							oneData.nickName = divideChar[1];
							oneData.faceIconName = divideChar[2];
							oneData.mainText = divideChar[3];
							// The time is parsed with the invariant culture to match how
							// sendMessageToUserClassOfNCMB writes it.
							oneData.timeOfSend = DateTime.Parse(divideChar[4], CultureInfo.InvariantCulture);
							oneData.isAlreadyRead = false;
							bool isBlockID = false;
							if(blockDict.Count > 0){
								foreach (KeyValuePair<string,string> kvp in blockDict) {
									if(kvp.Key == oneData.visitorID){
										isBlockID = true;
										break;
									}
								}
							}
							if(!isBlockID){
								oneData.nickName = FailedWordsChecker.deleteTheMultibyteCharacter(oneData.nickName);
								oneData.mainText = FailedWordsChecker.deleteTheMultibyteCharacter(oneData.mainText);
								getinGetMessageList.Insert(0, oneData);
							}
						}
						// As with visits, the 50 newest messages are kept.
						if(getinGetMessageList.Count > 50){
							List<goingOut.MessageBoxManager.MessageData> checkedMessageList = new List<goingOut.MessageBoxManager.MessageData>();
							for (int saveCount = 0; saveCount < 50; saveCount++) {
								checkedMessageList.Add(getinGetMessageList[saveCount]);
							}
							getinGetMessageList = checkedMessageList;
						}
						UserData.messageBox = getinGetMessageList;

						objList[0][DEF_UC_FIELD_Message] = string.Empty;
					}

					//招待券残数の受け渡し
					int getInvitationNum = Convert.ToInt32(objList[0][DEF_UC_FIELD_Invitation]);
					if(getInvitationNum > 0){
						UserData.newInvitationNumber += getInvitationNum;
						objList[0][DEF_UC_FIELD_Invitation] = 0;
					}

					// The save is not awaited; the chain goes on to the rank count without knowing
					// whether it succeeded.
					objList[0].SaveAsync();

				}
                // Reached for both the new and the existing record; the rank count uses the
                // captured totalSales, not a value read back from the store.
                currentStep++;
				upDateMyRankingNumber(id, totalSales);
			}
		});
	}
	/// <summary>
	/// Rank is one more than the number of records with strictly greater TotalSales, so three
	/// higher players give rank 4 and tied players share a rank.
	/// </summary>
	static void upDateMyRankingNumber(string id, int totalSales){
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(DEF_UserClass);
		query.WhereGreaterThan (DEF_UC_FIELD_TotalSales, totalSales);
		query.CountAsync ((int count, NCMBException e) =>{
			//CountAsyncの完了時に行う処理をここに記述
			if (e != null) {
				//カウント失敗した場合
                MakeKit.log("ERROR! NCMB_Kit : Failed get my ranking number");
                // A failed count sets the rank to 0 and ends the run.
                UserData.myRankingNumber = 0;
                currentStep++;
                isRunning_ = false;
                route = RouteType.None;
                if(!CheckKit.isNetWork_Online){
                    result = ResultType.OffLine;
                }
                else{
                    result = ResultType.Failure;
                }
            }else{
				//カウント件数が取得できた場合の処理
                MakeKit.log("NCMB_Kit : Successful get my ranking number");
                int myRank = count + 1;
                MakeKit.log("NCMB_Kit : My ranking is " + myRank.ToString() + " now");
                UserData.myRankingNumber = myRank;
                currentStep++;
                // UpdateMyRank finishes here and stamps the rank time; UpdateRanking goes on to
                // the population count.
                if (route == RouteType.UpdateMyRank) {
					//プレイヤーの順位だけ更新する場合はここで実行終了
                    isRunning_ = false;
                    route = RouteType.None;
                    result = ResultType.Completion;
                    UserData.upDateTimeOfMyRank();
                } else {
					//全員の獲得売上数を更新するならこっちへ
					upDateTotalRankingNumber();
                }
			}
		});
	}

	/// <summary>
	/// Counts every record of the class with no filter; getUserClassAtRandomFromNCMB later uses
	/// this as the upper bound of its random position.
	/// </summary>
	static void upDateTotalRankingNumber(){
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject> (DEF_UserClass);
		query.CountAsync ((int count, NCMBException e) =>{
			//CountAsyncの完了時に行う処理をここに記述
			if (e != null) {
				//カウント失敗した場合
				MakeKit.log("ERROR! NCMB_Kit : Failed get total ranking number");
				UserData.totalUserNumberOfRanking = 0;
				currentStep++;
                isRunning_ = false;
                route = RouteType.None;
                if(!CheckKit.isNetWork_Online){
                    result = ResultType.OffLine;
                }
                else{
                    result = ResultType.Failure;
                }
            }else{
				//カウント件数が取得できた場合の処理
                MakeKit.log("NCMB_Kit : Successful get total ranking number");
                UserData.totalUserNumberOfRanking = count;
				currentStep++;
				upDateTopRankingList();
			}
		});
	}

	/// <summary>
	/// Fetches the 25 records with the highest TotalSales.
	/// </summary>
	static void upDateTopRankingList(){
        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(DEF_UserClass);
        query.OrderByDescending(DEF_UC_FIELD_TotalSales);
        query.Limit = 25;
        query.FindAsync((List<NCMBObject> objList, NCMBException e) => {
            //FindAsyncの完了時に行う処理をここに記述
            if (e != null) {
                MakeKit.log("ERROR! NCMB_Kit : Failed get top ranking list");
                isRunning_ = false;
                route = RouteType.None;
                if (!CheckKit.isNetWork_Online) {
                    result = ResultType.OffLine;
                } else {
                    result = ResultType.Failure;
                }
            } else {
                MakeKit.log("NCMB_Kit : Successful get top ranking list");

                List<goingOut.RankingManager.RankData> rankDataList = new List<goingOut.RankingManager.RankData>();
                // Ranks here are list positions 1..25, so tied sales get consecutive numbers,
                // unlike the strictly-greater count used for the player's own rank.
                int dataCount = 1;
                foreach (NCMBObject obj in objList) {
                    goingOut.RankingManager.RankData data = new goingOut.RankingManager.RankData();
                    data.rank = dataCount;
                    data.nickName = Convert.ToString(obj[DEF_UC_FIELD_NickName]);
                    data.id = Convert.ToString(obj[DEF_UC_FIELD_ID]);
                    data.faceIconName = Convert.ToString(obj[DEF_UC_FIELD_FaceIcon]);
                    data.shopName = Convert.ToString(obj[DEF_UC_FIELD_ShopName]);
                    data.totalSales = Convert.ToInt32(obj[DEF_UC_FIELD_TotalSales]);
                    data.nickName = FailedWordsChecker.deleteTheMultibyteCharacter(data.nickName);
                    data.shopName = FailedWordsChecker.deleteTheMultibyteCharacter(data.shopName);
                    rankDataList.Add(data);
                    dataCount++;
                }
                UserData.topRankDataList = rankDataList;
                currentStep++;

                upDateCloseRankingList();
            }
        });
    }

	/// <summary>
	/// Fetches 25 records starting near the player's own rank, so the player appears among the
	/// first entries.
	/// </summary>
	static void upDateCloseRankingList(){

        // Skip is rank minus 4, floored at 0: rank 10 skips 6 and lists positions 7..31 with the
        // player fourth if nobody ties; rank 2 gives -2, which becomes 0.
        int getTopNum = UserData.myRankingNumber - 4;
		if(getTopNum < 0){
			getTopNum = 0;
		}

        NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(DEF_UserClass);
        query.OrderByDescending(DEF_UC_FIELD_TotalSales);
        query.Skip = getTopNum;
        query.Limit = 25;
        query.FindAsync((List<NCMBObject> objList, NCMBException e) => {
            //FindAsyncの完了時に行う処理をここに記述
            if (e != null) {
                MakeKit.log("ERROR! NCMB_Kit : Failed get close ranking list");
                currentStep++;
                isRunning_ = false;
                route = RouteType.None;
                if (!CheckKit.isNetWork_Online) {
                    result = ResultType.OffLine;
                } else {
                    result = ResultType.Failure;
                }
            } else {
                MakeKit.log("NCMB_Kit : Successful get close ranking list");

                List<goingOut.RankingManager.RankData> rankDataList = new List<goingOut.RankingManager.RankData>();
                // Numbering continues from the skip count, so the positions match the top list's
                // scheme.
                int dataCount = getTopNum + 1;
                foreach (NCMBObject obj in objList) {
                    goingOut.RankingManager.RankData data = new goingOut.RankingManager.RankData();
                    data.rank = dataCount;
                    data.nickName = Convert.ToString(obj[DEF_UC_FIELD_NickName]);
                    data.id = Convert.ToString(obj[DEF_UC_FIELD_ID]);
                    data.faceIconName = Convert.ToString(obj[DEF_UC_FIELD_FaceIcon]);
                    data.shopName = Convert.ToString(obj[DEF_UC_FIELD_ShopName]);
                    data.totalSales = Convert.ToInt32(obj[DEF_UC_FIELD_TotalSales]);
                    data.nickName = FailedWordsChecker.deleteTheMultibyteCharacter(data.nickName);
                    data.shopName = FailedWordsChecker.deleteTheMultibyteCharacter(data.shopName);
                    rankDataList.Add(data);
                    dataCount++;
                }
                UserData.selfRankDataList = rankDataList;
                currentStep++;

                // End of a successful UpdateRanking run; the load time is stamped only here.
                isRunning_ = false;
                route = RouteType.None;
                result = ResultType.Completion;
                UserData.upDateLoadTimeOfRanking();
            }
        });
    }

	/// <summary>
	/// Loads one player's record by ID into memorizeUserClass and, when allowed, records this
	/// player's visit on it.
	/// </summary>
	static void getUserClassFromNCMB(string id){
		
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(DEF_UserClass);
		query.WhereEqualTo(DEF_UC_FIELD_ID, id);
        query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
		{
			//FindAsyncの完了時に行う処理をここに記述
			if (e != null){
				MakeKit.log ("ERROR ! NCMB_Kit : Not found UserClass All");
				isRunning_ = false;
				route = RouteType.None;
                if(!CheckKit.isNetWork_Online){
                    result = ResultType.OffLine;
                }
                else{
                    result = ResultType.Failure;
                }
            }else{
				// A missing record ends the run as Failure, or OffLine if the network dropped,
				// with memorizeUserClass unchanged.
				if(objList.Count == 0){
					MakeKit.log ("ERROR! NCMB_Kit : Not found UserClass of target id");
					isRunning_ = false;
					route = RouteType.None;
                    if(!CheckKit.isNetWork_Online){
                        result = ResultType.OffLine;
                    }
                    else{
                        result = ResultType.Failure;
                    }
                }else{
					MakeKit.log ("NCMB_Kit : Found UserClass of target id");
                    UserClass getUserClass = new UserClass();
                    // The id comes from the requested value rather than from the record's own ID
                    // column.
                    getUserClass.id = memorizeId;
                    getUserClass.nickName = Convert.ToString(objList[0][DEF_UC_FIELD_NickName]);
                    getUserClass.shopName = Convert.ToString(objList[0][DEF_UC_FIELD_ShopName]);
                    getUserClass.faceIconName = Convert.ToString(objList[0][DEF_UC_FIELD_FaceIcon]);
                    getUserClass.totalSales = Convert.ToInt32(objList[0][DEF_UC_FIELD_TotalSales]);
                    getUserClass.storeSize_x = Convert.ToInt32(objList[0][DEF_UC_FIELD_StoreSize_x]);
                    getUserClass.storeSize_z = Convert.ToInt32(objList[0][DEF_UC_FIELD_StoreSize_z]);
                    getUserClass.hallCode = Convert.ToString(objList[0][DEF_UC_FIELD_HallCode]);
                    getUserClass.wallCode = Convert.ToString(objList[0][DEF_UC_FIELD_WallCode]);
                    getUserClass.floorCode = Convert.ToString(objList[0][DEF_UC_FIELD_FloorCode]);
                    getUserClass.railCode_01 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_01]);
                    getUserClass.railCode_02 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_02]);
                    getUserClass.railCode_03 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_03]);
                    getUserClass.railCode_04 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_04]);
                    getUserClass.railCode_05 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_05]);
                    getUserClass.railCode_06 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_06]);
                    getUserClass.railCode_07 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_07]);
                    getUserClass.railCode_08 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_08]);
                    getUserClass.decoCode = Convert.ToString(objList[0][DEF_UC_FIELD_DecoCode]);
                    getUserClass.charaCode = Convert.ToString(objList[0][DEF_UC_FIELD_CharaCode]);
                    string tempAppVer = Convert.ToString(objList[0][DEF_UC_FIELD_AppVer]);
                    // The stored AppVer string is parsed with the invariant culture.
                    getUserClass.appVer = float.Parse(tempAppVer, CultureInfo.InvariantCulture);

					getUserClass.nickName = FailedWordsChecker.deleteTheMultibyteCharacter(getUserClass.nickName);
					getUserClass.shopName = FailedWordsChecker.deleteTheMultibyteCharacter(getUserClass.shopName);

					// The fetched data is published before the visit is written, so it is
					// available even if the visit save fails.
					memorizeUserClass = getUserClass;

					// The visit and friendship point are written only when the target's stored
					// version is not newer than this app's.
					if (getUserClass.appVer <= UserData.nowVersionOfApp) {
						// Adds one friendship point to the target; the target collects it in its
						// next upDateMyRankingScore.
						int getFriendshipPointOfTarget = Convert.ToInt32 (objList [0] [DEF_UC_FIELD_FriendshipPoint]);
						objList [0] [DEF_UC_FIELD_FriendshipPoint] = getFriendshipPointOfTarget + 1;

						string historyOfTarget = Convert.ToString (objList [0] [DEF_UC_FIELD_VisitHistory]);
						string tempMyId = UserData.loginID;
						string tempMyNickName = FailedWordsChecker.deleteTheMultibyteCharacter(UserData.myNickNameForOnline);	//区切り文字(＠￥)を入れない
						string tempToDayString = DateTime.Now.ToString ("yyyy/MM/dd HH:mm");
						// New entry in the three-field form that upDateMyRankingScore parses; the
						// nickname is filtered so that it cannot add extra separators.
						string addTextLine = tempMyId + "＠" + tempMyNickName + "＠" + tempToDayString;

						// An empty history gets the entry on its own, so the string never starts
						// with a separator.
						if (historyOfTarget != string.Empty) {
							//もし今までの訪問履歴が66行以上なら一番古いのを削除しておく
							string[] checkHistory = historyOfTarget.Split ('￥');
							// With more than 65 entries only the last 61 are kept: 70 entries give
							// needStrNum 9, so indices 9..69 stay, and with the new entry the
							// history holds 62.
							if(checkHistory.Length > 65){
								int needStrNum = (checkHistory.Length - 60) - 1;
								string rewriteText = string.Empty;
								for (int checkCount = needStrNum; checkCount < checkHistory.Length; checkCount++) {

									if(checkCount == needStrNum){
										rewriteText = checkHistory[checkCount];
									}
									else{
										rewriteText = rewriteText + "￥" +  checkHistory[checkCount];
									}

								}
								historyOfTarget = rewriteText;
							}
							// Separator between the kept history and the new entry.
							historyOfTarget = historyOfTarget + "￥";
						}
						historyOfTarget = historyOfTarget + addTextLine;
						objList [0] [DEF_UC_FIELD_VisitHistory] = historyOfTarget;

						// The visit save is not awaited, and result is set to Completion
						// regardless of its outcome.
						objList [0].SaveAsync ();
					}
                    result = ResultType.Completion;
                }
                // Runs for both the found and the not-found branch, ending the run.
                currentStep++;
                isRunning_ = false;
                route = RouteType.None;
            }
		});
	}
	/// <summary>
	/// Picks one record at a random position in descending sales order and treats it like a fetch
	/// by id.
	/// </summary>
	static void getUserClassAtRandomFromNCMB(){

		// UnityEngine.Random.Range with ints excludes the maximum, so the position is 0..total-1;
		// with a total of 0 it returns 0.
		int getTopNum = UnityEngine.Random.Range(0,UserData.totalUserNumberOfRanking);

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(DEF_UserClass);
		query.OrderByDescending(DEF_UC_FIELD_TotalSales);
		// Skip sets the chosen position and Limit 1 fetches only that record.
		query.Skip = getTopNum;
		query.Limit = 1;
		query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
					{
						//FindAsyncの完了時に行う処理をここに記述
						if (e != null){
							MakeKit.log ("ERROR ! NCMB_Kit : Not found UserClass All");
							isRunning_ = false;
							route = RouteType.None;
                            if(!CheckKit.isNetWork_Online){
                                result = ResultType.OffLine;
                            }
                            else{
                                result = ResultType.Failure;
                            }
                        }else{
							if(objList.Count == 0){
								MakeKit.log ("ERROR! NCMB_Kit : Not found UserClass of target id");
								isRunning_ = false;
								route = RouteType.None;
                                if(!CheckKit.isNetWork_Online){
                                    result = ResultType.OffLine;
                                }
                                else{
                                    result = ResultType.Failure;
                                }
                            }else{
								MakeKit.log ("NCMB_Kit : Found UserClass of target id");
								UserClass getUserClass = new UserClass();
                                getUserClass.id = Convert.ToString(objList[0][DEF_UC_FIELD_ID]);
                                // Landing on the player's own record gives Failure with
                                // memorizeUserClass unchanged; the caller can simply call again.
                                if(getUserClass.id == UserData.loginID) {
                                    result = ResultType.Failure;
                                }else{
                                    getUserClass.nickName = Convert.ToString(objList[0][DEF_UC_FIELD_NickName]);
                                    getUserClass.shopName = Convert.ToString(objList[0][DEF_UC_FIELD_ShopName]);
                                    getUserClass.faceIconName = Convert.ToString(objList[0][DEF_UC_FIELD_FaceIcon]);
                                    getUserClass.totalSales = Convert.ToInt32(objList[0][DEF_UC_FIELD_TotalSales]);
                                    getUserClass.storeSize_x = Convert.ToInt32(objList[0][DEF_UC_FIELD_StoreSize_x]);
                                    getUserClass.storeSize_z = Convert.ToInt32(objList[0][DEF_UC_FIELD_StoreSize_z]);
                                    getUserClass.hallCode = Convert.ToString(objList[0][DEF_UC_FIELD_HallCode]);
                                    getUserClass.wallCode = Convert.ToString(objList[0][DEF_UC_FIELD_WallCode]);
                                    getUserClass.floorCode = Convert.ToString(objList[0][DEF_UC_FIELD_FloorCode]);
                                    getUserClass.railCode_01 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_01]);
                                    getUserClass.railCode_02 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_02]);
                                    getUserClass.railCode_03 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_03]);
                                    getUserClass.railCode_04 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_04]);
                                    getUserClass.railCode_05 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_05]);
                                    getUserClass.railCode_06 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_06]);
                                    getUserClass.railCode_07 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_07]);
                                    getUserClass.railCode_08 = Convert.ToString(objList[0][DEF_UC_FIELD_RailCode_08]);
                                    getUserClass.decoCode = Convert.ToString(objList[0][DEF_UC_FIELD_DecoCode]);
                                    getUserClass.charaCode = Convert.ToString(objList[0][DEF_UC_FIELD_CharaCode]);
                                    string tempAppVer = Convert.ToString(objList[0][DEF_UC_FIELD_AppVer]);
                                    getUserClass.appVer = float.Parse(tempAppVer, CultureInfo.InvariantCulture);

                                    getUserClass.nickName = FailedWordsChecker.deleteTheMultibyteCharacter(getUserClass.nickName);
                                    getUserClass.shopName = FailedWordsChecker.deleteTheMultibyteCharacter(getUserClass.shopName);

                                    memorizeUserClass = getUserClass;

                                    // Same visit logic and history trimming as
                                    // getUserClassFromNCMB.
                                    if (getUserClass.appVer <= UserData.nowVersionOfApp) {
                                        int getFriendshipPointOfTarget = Convert.ToInt32(objList[0][DEF_UC_FIELD_FriendshipPoint]);
                                        objList[0][DEF_UC_FIELD_FriendshipPoint] = getFriendshipPointOfTarget + 1;

                                        string historyOfTarget = Convert.ToString(objList[0][DEF_UC_FIELD_VisitHistory]);
                                        string tempMyId = UserData.loginID;
                                        string tempMyNickName = FailedWordsChecker.deleteTheMultibyteCharacter(UserData.myNickNameForOnline);	//区切り文字(＠￥)を入れない
                                        string tempToDayString = DateTime.Now.ToString("yyyy/MM/dd HH:mm");
                                        string addTextLine = tempMyId + "＠" + tempMyNickName + "＠" + tempToDayString;

                                        if (historyOfTarget != string.Empty) {
                                            //もし今までの訪問履歴が66行以上なら一番古いのを削除しておく
                                            string[] checkHistory = historyOfTarget.Split('￥');
                                            if (checkHistory.Length > 65) {
                                                int needStrNum = (checkHistory.Length - 60) - 1;
                                                string rewriteText = string.Empty;
                                                for (int checkCount = needStrNum; checkCount < checkHistory.Length; checkCount++) {

                                                    if (checkCount == needStrNum) {
                                                        rewriteText = checkHistory[checkCount];
                                                    } else {
                                                        rewriteText = rewriteText + "￥" + checkHistory[checkCount];
                                                    }

                                                }
                                                historyOfTarget = rewriteText;
                                            }
                                            historyOfTarget = historyOfTarget + "￥";
                                        }
                                        historyOfTarget = historyOfTarget + addTextLine;
                                        objList[0][DEF_UC_FIELD_VisitHistory] = historyOfTarget;

                                        objList[0].SaveAsync();
                                    }

                                    result = ResultType.Completion;
                                }
                                currentStep++;
								isRunning_ = false;
								route = RouteType.None;
							}
						}
					});

	}
	/// <summary>
	/// Appends one message entry to the target's Message column, trimming old entries the same way
	/// as the visit history.
	/// </summary>
	static void sendMessageToUserClassOfNCMB(string id){

		string plusCode = string.Empty;
		string tempMyId = UserData.loginID;
		string tempMyNickName = FailedWordsChecker.deleteTheMultibyteCharacter(UserData.myNickNameForOnline);	//区切り文字(＠￥)を入れない
		string tempMyFaceIconName = UserData.myIconNameForOnline;
		// The time is written with the invariant culture so that the receiver's DateTime.Parse
		// with the invariant culture reads it back.
		string tempToDayString = DateTime.Now.ToString(CultureInfo.InvariantCulture);
		// Five ＠-separated fields in the order upDateMyRankingScore reads them; the nickname and
		// text are filtered, the icon name is not.
		plusCode = tempMyId + "＠" + tempMyNickName + "＠" + tempMyFaceIconName + "＠" + FailedWordsChecker.deleteTheMultibyteCharacter(memorizeMessage) + "＠" + tempToDayString;

		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(DEF_UserClass);
		query.WhereEqualTo(DEF_UC_FIELD_ID, id);
		query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
			{
				//FindAsyncの完了時に行う処理をここに記述
				if (e != null){
					MakeKit.log ("ERROR ! NCMB_Kit : Not found UserClass All");
					isRunning_ = false;
					route = RouteType.None;
                    if(!CheckKit.isNetWork_Online){
                        result = ResultType.OffLine;
                    }
                    else{
                        result = ResultType.Failure;
                    }
                }else{
					if(objList.Count == 0){
						MakeKit.log ("ERROR! NCMB_Kit : Not found UserClass of target id");
						isRunning_ = false;
						route = RouteType.None;
                        if(!CheckKit.isNetWork_Online){
                            result = ResultType.OffLine;
                        }
                        else{
                            result = ResultType.Failure;
                        }
                    }else{
						MakeKit.log ("NCMB_Kit : Found UserClass of target id");
						string valueOfTarget = Convert.ToString(objList[0][DEF_UC_FIELD_Message]);
						if(valueOfTarget != string.Empty){
							
							//メッセージ66個以上のデータがあるならその過去のメッセージを削除する
							string[] checkMessage = valueOfTarget.Split('￥');
							// More than 65 stored messages are cut to the last 61 before the new
							// one is added, as in the visit history.
							if(checkMessage.Length > 65){
								int needStrNum = (checkMessage.Length - 60) - 1;
								string rewriteText = string.Empty;
								for (int checkCount = needStrNum; checkCount < checkMessage.Length; checkCount++) {

									if(checkCount == needStrNum){
										rewriteText = checkMessage[checkCount];
									}
									else{
										rewriteText = rewriteText + "￥" +  checkMessage[checkCount];
									}

								}
								valueOfTarget = rewriteText;
							}

							valueOfTarget = valueOfTarget + "￥";

						}
						valueOfTarget = valueOfTarget + plusCode;
						
						objList[0][DEF_UC_FIELD_Message] = valueOfTarget;
						// The save is not awaited; Completion means the message was queued, not
						// confirmed as stored.
						objList[0].SaveAsync ();
                        result = ResultType.Completion;
					}
                    currentStep++;
					isRunning_ = false;
					route = RouteType.None;
                }
			});

	}
	/// <summary>
	/// Increases the target's Invitation counter, which the target collects later, and adds the
	/// target to the local friend list when there is room.
	/// </summary>
	static void registeredTheInvitationToUserClassOfNCMB(string id){
		NCMBQuery<NCMBObject> query = new NCMBQuery<NCMBObject>(DEF_UserClass);
		query.WhereEqualTo(DEF_UC_FIELD_ID, id);
		query.FindAsync((List<NCMBObject> objList, NCMBException e) =>
					{
						//FindAsyncの完了時に行う処理をここに記述
						if (e != null){
							MakeKit.log ("ERROR ! NCMB_Kit : Not found UserClass All");
							isRunning_ = false;
							route = RouteType.None;
                            if(!CheckKit.isNetWork_Online){
                                result = ResultType.OffLine;
                            }
                            else{
                                result = ResultType.Failure;
                            }
                        }else{
							if(objList.Count == 0){
								MakeKit.log ("ERROR! NCMB_Kit : Not found UserClass of target id");
								isRunning_ = false;
								route = RouteType.None;
                                if(!CheckKit.isNetWork_Online){
                                    result = ResultType.OffLine;
                                }
                                else{
                                    result = ResultType.Failure;
                                }
                            }else{
								MakeKit.log ("NCMB_Kit : Found UserClass of target id");
								// The counter is read, increased by one and saved back in this
								// client; the save is not awaited.
								int getValueOfTarget = Convert.ToInt32(objList[0][DEF_UC_FIELD_Invitation]);
								getValueOfTarget++;
								objList[0][DEF_UC_FIELD_Invitation] = getValueOfTarget;
								objList[0].SaveAsync();
								bool isOverInvitationMax = false;
								bool isOverlap = false;
								Dictionary<string,string> tempFriendDict = UserData.friendDict;
								// The friend list holds at most 20 entries, and ids already
								// present are not added again.
								if(tempFriendDict.Count >= 20){
									isOverInvitationMax = true;
								}
								if(tempFriendDict.ContainsKey(id)){
									isOverlap = true;
								}
								// Even when the friend is not added (20 friends already, or a
								// duplicate), the remote counter has already been increased and
								// result is Completion.
								if((!isOverInvitationMax) && (!isOverlap)){
									string newValue = Convert.ToString(objList[0][DEF_UC_FIELD_NickName]);
									// Stores the target's nickname from the record as the friend's
									// value, without the multibyte filter used elsewhere.
									tempFriendDict[id] = newValue;
									UserData.friendDict = tempFriendDict;
								}
                                result = ResultType.Completion;
							}
                            currentStep++;
							isRunning_ = false;
							route = RouteType.None;
                        }
					});

	}
	/// <summary>
	/// Ends the NCMB session independently of the busy flag; it does not change route, result or
	/// the step counters, and the outcome is only logged.
	/// </summary>
	public static void logout(){
		MakeKit.log("NCMB_Kit : Start logOut.");
		NCMBUser.LogOutAsync ((NCMBException e) => {
			if(e == null){
				MakeKit.log("NCMB_Kit : Successful logOut.");
			}else{
				MakeKit.log("NCMB_Kit : Can't LogOut = " + e.ErrorMessage);
			}
		});
	}

}
