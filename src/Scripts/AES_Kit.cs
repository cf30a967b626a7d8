/*
 * Stores strings in PlayerPrefs as AES-encrypted Base64 and reads them back. It also turns layout
 * collections into JSON and back, with options that UserData uses for its saved collections too.
 * IncludeFields in those options makes System.Text.Json read and write public fields as well as
 * properties.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

using buildStore;

//PlayerPrefsへの暗号化保存と、店のレイアウトの文字列化（サーバー保存用）をまとめています。

public static class AES_Kit {

	/// <summary>
	/// The same key and IV are used for every value, so a value can only be read back with this
	/// same pair.
	/// </summary>
	static readonly byte[] AES_KEY = Encoding.UTF8.GetBytes ("SushiBar_MorinoNakama_AES_Key_32");
	static readonly byte[] AES_IV = Encoding.UTF8.GetBytes ("MorinoNakama_IV_");

	//レイアウトもセーブデータもこの形式で文字列にする
	internal static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };

	//暗号化して保存
	public static void saveToPlayerPrefs (string key, string value) {
		byte[] src = Encoding.UTF8.GetBytes (value);
		using (Aes aes = Aes.Create ()) {
			// Aes.Create defaults to CBC with PKCS7 padding, so the ciphertext is a whole number
			// of 16-byte blocks before Base64.
			byte[] dst = aes.CreateEncryptor (AES_KEY, AES_IV).TransformFinalBlock (src, 0, src.Length);
			PlayerPrefs.SetString (key, Convert.ToBase64String (dst));
		}
		PlayerPrefs.Save ();
	}

	//復号して取得（無ければ空）
	public static string loadStringFromPlayerPrefs (string key) {
		// A missing key gives an empty string. A stored value that is not valid Base64 or
		// ciphertext throws instead.
		if (!PlayerPrefs.HasKey (key)) return string.Empty;
		byte[] src = Convert.FromBase64String (PlayerPrefs.GetString (key));
		using (Aes aes = Aes.Create ()) {
			return Encoding.UTF8.GetString (aes.CreateDecryptor (AES_KEY, AES_IV).TransformFinalBlock (src, 0, src.Length));
		}
	}

	//レイアウト（DictionaryやList）を文字列に
	public static string convertToStringForSave (object layout) {
		// Serializing with the runtime type writes all members of the actual object. Enum values
		// are written as numbers by default, so reordering an enum changes what saved data means.
		return JsonSerializer.Serialize (layout, layout.GetType (), jsonOptions);
	}

	//文字列からレイアウトに戻す
	public static Dictionary<string, HallKit.HallType> convertToDictFromString_String_HallType (string code) {
		return JsonSerializer.Deserialize<Dictionary<string, HallKit.HallType>> (code, jsonOptions);
	}
	public static Dictionary<string, WallKit.WallType> convertToDictFromString_String_WallType (string code) {
		return JsonSerializer.Deserialize<Dictionary<string, WallKit.WallType>> (code, jsonOptions);
	}
	public static Dictionary<string, FloorKit.FloorType> convertToDictFromString_String_FloorType (string code) {
		return JsonSerializer.Deserialize<Dictionary<string, FloorKit.FloorType>> (code, jsonOptions);
	}
	public static List<RailKit.RailData> convertToListFromString_RailData (string code) {
		return JsonSerializer.Deserialize<List<RailKit.RailData>> (code, jsonOptions);
	}
	public static List<DecoKit.DecoData> convertToListFromString_DecoData (string code) {
		return JsonSerializer.Deserialize<List<DecoKit.DecoData>> (code, jsonOptions);
	}
	public static List<CharaKit.CharaData> convertToListFromString_CharaData (string code) {
		return JsonSerializer.Deserialize<List<CharaKit.CharaData>> (code, jsonOptions);
	}
}
