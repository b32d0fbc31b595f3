/*
 * Keeps one persistent DBManager. On start it reads the database bundled in StreamingAssets
 * through WWW, writes those bytes to a file under persistentDataPath and opens that copy with
 * SQLiteDB. Start waits for the Copy coroutine to return before enabling RTS_GameManager.instance,
 * so the game manager is switched on only after the copy has been attempted.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;

public class DBManager : MonoBehaviour 
{
	/// <summary>
	/// Set by the first DBManager to wake, and kept pointing at it.
	/// </summary>
	public static DBManager instance;
	
	public SQLiteDB db;
	
	private bool dbLoaded;
	
	//-----------------------------------------------------------------------
	// Awake 오브젝트가 생성될 때 호출된다.
	//-----------------------------------------------------------------------
	void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
		else
		{
			// A second DBManager destroys its own GameObject, so instance stays on the first one.
			Destroy(gameObject);	
		}	
	}
	
	// Use this for initialization
	IEnumerator Start ()
	{
		DontDestroyOnLoad(gameObject);
		yield return StartCoroutine("Copy");

		RTS_GameManager.instance.enabled = true;

	}
	
	
	//---------------------------------------------------------
	//이동 가능한 DB를 persistentDataPath에 복사해준다.
	//-----------------------------------------------------------
	IEnumerator Copy(){
		
	// A new SQLiteDB is created on each call before the file is read. It is opened only if the
	// write below succeeds.
	db = new SQLiteDB();
		
		string dbfilename = "rts.db";

		
		byte[] bytes = null;		
		
		//------------------------------------------
		// DB를 가져온다
		//------------------------------------------
		
		string dbpath = Application.streamingAssetsPath + "/" + dbfilename; 
		
		
		Debug.Log("asset path is: " + dbpath );
		
		WWW www = new WWW( dbpath );
		yield return www;
		
		bytes = www.bytes;

		
		//------------------------------
		// 데이터를 Copy 한다.
		//-------------------------------
		if(bytes != null)
		{					
			try
			{
				print("Application.persistentDataPath : " + Application.persistentDataPath);
				
				// The copy gets a different name from the source file. FileMode.Create overwrites
				// any earlier copy on every launch.
				string filename = Application.persistentDataPath + "/" + "roadtothestars" + ".db";   
				
				using(FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write))
				{
					fs.Write(bytes, 0, bytes.Length);
					Debug.Log("\nCopy database from streaminAssets to persistentDataPath: " + filename);
				}
				
				// Open runs only after the write has finished. An exception while writing or
				// opening is logged, and db is left unopened.
				db.Open(filename);
			}
			catch(Exception e)
			{
				Debug.Log("\nTest Fail with Exception " + e.ToString());
				Debug.Log("\n\n Did you copy " + dbfilename + " into StreamingAssets ?\n");
			}
		}		
	}
}
