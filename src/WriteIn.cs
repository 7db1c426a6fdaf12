/*
 * Sends score requests to a Bmob cloud table through the BmobUnity component found on the same
 * object, and Bmob stays null until Start runs. Every call is asynchronous. On error its callback
 * raises connectFaild; otherwise it stores its result in the JumperGameDate instance and raises
 * getDatetableFinish, except DelDate, which only logs. All successful requests raise the same
 * event, so a listener must read the field that matches the request it made.
 */
using UnityEngine;
using cn.bmob.api;
using cn.bmob.tools;
using cn.bmob.io;
using cn.bmob.response;
using cn.bmob.http;
using cn.bmob.json;
using cn.bmob.exception;

public class WriteIn : MonoBehaviour {
	const string TABLENAME = "DoubleRunner";
	BmobUnity Bmob;
	
	// Use this for initialization
	void Start () {
		Bmob = gameObject.GetComponent<BmobUnity>();
	}
	
	public void Creat(double liveTime,string nowDate)
	{
		// Each row holds the score, the name saved under PlayerName and the given date string.
		PlayerDatetable datetable = new PlayerDatetable();
		datetable.score =(BmobDouble)liveTime;
		datetable.playerName = PlayerPrefs.GetString("PlayerName");
		datetable.saveDate = nowDate;
		
		Bmob.Create(TABLENAME, datetable, (Resp, exception) =>{
			if (exception != null)
				GameEvent.connectFaild();
			else {
				JumperGameDate.GetInstance().uploadID = Resp.objectId;
				GameEvent.getDatetableFinish();
			}
		});
	}
	
	public void Query(double liveTime )
	{
		BmobQuery query = new BmobQuery();
		// Fetches at most five rows scoring strictly above liveTime, highest first, into
		// playerDatetable.
		query.WhereGreaterThan("score", liveTime);
		query.Limit(5);
		query.OrderByDescending("score");
		
		Bmob.Find<PlayerDatetable>(TABLENAME, query, (Resp, exception) => {
			if (exception != null)
				GameEvent.connectFaild();
			else {
				JumperGameDate.GetInstance().playerDatetable = Resp.results;
				GameEvent.getDatetableFinish();
			}
		});
	}
	
	public void Rank(double liveTime)
	{
		// Stores only the count of strictly higher scores: if three rows beat liveTime, rank
		// becomes 3.
		BmobQuery query = new BmobQuery();
		query.WhereGreaterThan("score", liveTime);
		query.Count();
		
		Bmob.Find<PlayerDatetable>(TABLENAME, query, (Resp, exception) => {
			if (exception != null)
				GameEvent.connectFaild();
			else {
				JumperGameDate.GetInstance().rank = Resp.count.Get();
				GameEvent.getDatetableFinish();
			}
		});
	}
	
	public void GetTableLenght()
	{
		BmobQuery query = new BmobQuery();
		query.Count();
		
		Bmob.Find<PlayerDatetable>(TABLENAME, query, (Resp, exception) => {
			if (exception != null)
				GameEvent.connectFaild();
			else {
				JumperGameDate.GetInstance().TableLength = Resp.count.Get();
				GameEvent.getDatetableFinish();
			}
		});
	}

	public void GetTheLastID()
	{
		// Ascending order with a limit of 1 picks the lowest-scoring row, and results[0] assumes
		// the table is not empty.
		BmobQuery query = new BmobQuery();
		query.Limit(1);
		query.OrderBy("score");
		
		Bmob.Find<PlayerDatetable>(TABLENAME, query, (Resp, exception) => {
			if (exception != null)
				GameEvent.connectFaild();
			else {
					JumperGameDate.GetInstance().objectID = Resp.results[0].objectId;
					Debug.Log(Resp.results[0].objectId);
					GameEvent.getDatetableFinish();
			}
		});
	}
	
	public void DelDate(string id)
	{
		// Deletes by objectId; success is only printed and raises no event.
		Bmob.Delete(TABLENAME, id, (Resp, exception) => {
			if (exception != null)
				GameEvent.connectFaild();
			else {
				print("删除成功, @" + Resp.msg);
			}
		});
	}

	public void Exists(string id)
	{
		// Sets dateExists according to whether any row has this objectId.
		BmobQuery query = new BmobQuery();
		query.WhereEqualTo("objectId", id);
		query.Limit(1);

		Bmob.Find<PlayerDatetable>(TABLENAME, query, (Resp, exception) => {
			if (exception != null)
				GameEvent.connectFaild();
			else {
				if(Resp.results.Count >0) {
					JumperGameDate.GetInstance().dateExists = true;	
				}else {
					JumperGameDate.GetInstance().dateExists = false;	
				}
				GameEvent.getDatetableFinish();
			}
		});
	}

}
