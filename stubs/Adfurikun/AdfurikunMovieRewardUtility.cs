// Stand-in for Adfurikun's AdfurikunMovieRewardUtility: the rewarded-video component. A video is
// prepared for an app id once initialised, and playing it uses it up until it is initialised
// again. Each action prints one line.
using System;
using System.Collections.Generic;
using UnityEngine;

// Stand-in for Adfurikun's inspector settings of the component: the app id.
[Serializable]
public class AdfurikunMovieRewardConfig
{
	public string androidAppID = "";
}

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public AdfurikunMovieRewardConfig config = new AdfurikunMovieRewardConfig();

	readonly HashSet<string> mPrepared = new HashSet<string>();

	public void initializeMovieReward(string appId)
	{
		mPrepared.Add(appId);
		Console.WriteLine("[Adfurikun] video " + appId + " prepared");
	}

	public void setMovieRewardSrcObject(GameObject srcObject)
	{
		Console.WriteLine("[Adfurikun] callbacks go to " + srcObject.name);
	}

	public bool isPreparedMovieReward(string appId)
	{
		return mPrepared.Contains(appId);
	}

	public void playMovieReward(string appId)
	{
		if (!mPrepared.Remove(appId))
		{
			Console.WriteLine("[Adfurikun] video " + appId + " not prepared");
			return;
		}
		Console.WriteLine("[Adfurikun] video " + appId + " played");
	}
}
