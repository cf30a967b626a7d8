/*
 * Builds iTween argument tables: each static method returns a new Hashtable that holds the given
 * axis or alpha values, an "islocal" flag where it applies, a "time" or "speed" entry, and a
 * "delay" entry. Each overload that takes an ease type first calls its twin without one to get
 * that base table and then adds an "easeType" entry, so the two forms differ only by that key. The
 * class keeps no state, so every call hands back a fresh table that the caller owns and may
 * change.
 */
using UnityEngine;
using System.Collections;

public class iTweenSupporter : MonoBehaviour
{
	// ---------------------- iTweenHashutility
	public static Hashtable timeHashXYZ( float x, float y, float z, bool isLocal, float playTime, float delay )
	{
		// Only the axes passed in get keys, so a table from timeHashXY has no "z" entry at all
		// rather than a zero.
		return new Hashtable(){ {"x", x}, {"y", y}, {"z", z}, {"islocal", isLocal}, {"time", playTime}, {"delay", delay} };
	}
	
	public static Hashtable timeHashXYZ( float x, float y, float z, bool isLocal, float playTime, float delay, iTween.EaseType easeType )
	{
		Hashtable theHash = timeHashXYZ( x, y, z, isLocal, playTime, delay );
		// Indexer assignment adds the key or overwrites an existing one, so the result is the base
		// table plus exactly one entry.
		theHash["easeType"] = easeType;
		return theHash;
	}
	
	public static Hashtable timeHashXY( float x, float y, bool isLocal, float playTime, float delay )
	{
		return new Hashtable(){ {"x", x}, {"y", y}, {"islocal", isLocal}, {"time", playTime}, {"delay", delay} };
	}
	
	public static Hashtable timeHashXY( float x, float y, bool isLocal, float playTime, float delay, iTween.EaseType easeType )
	{
		Hashtable theHash = timeHashXY( x, y, isLocal, playTime, delay );
		theHash["easeType"] = easeType;
		return theHash;
	}
	
	public static Hashtable timeHashX( float x, bool isLocal, float playTime, float delay )
	{
		return new Hashtable(){ {"x", x}, {"islocal", isLocal}, {"time", playTime}, {"delay", delay} };
	}
	
	public static Hashtable timeHashX( float x, bool isLocal, float playTime, float delay, iTween.EaseType easeType )
	{
		Hashtable theHash = timeHashX( x, isLocal, playTime, delay );
		theHash["easeType"] = easeType;
		return theHash;
	}
	
	public static Hashtable timeHashY( float y, bool isLocal, float playTime, float delay )
	{
		return new Hashtable(){ {"y", y}, {"islocal", isLocal}, {"time", playTime}, {"delay", delay} };
	}
	
	public static Hashtable timeHashY( float y, bool isLocal, float playTime, float delay, iTween.EaseType easeType )
	{
		Hashtable theHash = timeHashY( y, isLocal, playTime, delay );
		theHash["easeType"] = easeType;
		return theHash;
	}
	
	public static Hashtable timeHashZ( float z, bool isLocal, float playTime, float delay )
	{
		return new Hashtable(){ {"z", z}, {"islocal", isLocal}, {"time", playTime}, {"delay", delay} };
	}
	
	public static Hashtable timeHashZ( float z, bool isLocal, float playTime, float delay, iTween.EaseType easeType )
	{
		Hashtable theHash = timeHashZ( z, isLocal, playTime, delay );
		theHash["easeType"] = easeType;
		return theHash;
	}
	
	public static Hashtable timeHashAlpha( float alpha, float playTime, float delay )
	{
		// Alpha tables carry no "islocal" entry, unlike the positional builders above.
		return new Hashtable(){ {"alpha", alpha}, {"time", playTime}, {"delay", delay} };
	}
	
	public static Hashtable timeHashAlpha( float alpha, float playTime, float delay, iTween.EaseType easeType )
	{
		Hashtable theHash = timeHashAlpha( alpha, playTime, delay );
		theHash["easeType"] = easeType;
		return theHash;
	}

	public static Hashtable speedHashXYZ( float x, float y, float z, bool isLocal, float speed, float delay )
	{
		// Same keys as the XYZ time table, but "speed" replaces "time", so the table gives a rate
		// instead of a fixed duration.
		return new Hashtable(){ {"x", x}, {"y", y}, {"z", z}, {"islocal", isLocal}, {"speed", speed}, {"delay", delay} };
	}
	
	public static Hashtable speedHashXYZ( float x, float y, float z, bool isLocal, float speed, float delay, iTween.EaseType easeType )
	{
		Hashtable theHash = speedHashXYZ( x, y, z, isLocal, speed, delay );
		theHash["easeType"] = easeType;
		return theHash;
	}
	
}
