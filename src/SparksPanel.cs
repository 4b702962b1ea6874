/*
 * Results panel listing sparks earned in the mission. CheckSparks rebuilds itemMap, mapping item
 * id to count for each of the blue, green and red spark items that has a positive count. It is
 * called both by ShouldShow and again by Start. Start waits for initialization, takes one attach
 * point per map entry and creates a SparkPrefab at each.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ThriftDataModel;
using ThriftProtocol.Mission;

public class SparksPanel : ResultsPanel
{
    public Transform sparkAttachPoint1;
    public Transform sparkAttachPoint2;
    public Transform sparkAttachPoint3;
    public GameObject SparkPrefab;
    public float rewardHelpPopupAfterTime;
    
    Item blueSparkItem;
    Item greenSparkItem;
    Item redSparkItem;
    /// <summary>
    /// Item id to spark count, rebuilt on each CheckSparks call.
    /// </summary>
    Dictionary<int,int> itemMap = new Dictionary<int, int>();
    /// <summary>
    /// Filled in Start; map entries are paired with these points in enumeration order.
    /// </summary>
    List<Transform> attachPointList = new List<Transform>();

    private IEnumerator Start()
    { 
        ResultsPanel results = GetComponent<ResultsPanel>();
        //wait until résults panel start has been called
        while(!results.initialized)
            yield return null;
        
        PlayerMissionStats missionStats = playerStats.GetMissionStats();
        
        CheckSparks(playerStats);
        
        // Set the appropriate attach point for the latest set of sparks
        if( itemMap.Count == 1 )
        {
            // One to three entries take that many points; an empty map adds none and the loop
            // below does nothing.
            attachPointList.Add( sparkAttachPoint1 );
        }
        else if( itemMap.Count == 2 )
        {
            attachPointList.Add( sparkAttachPoint1 );
            attachPointList.Add( sparkAttachPoint2 );
        }
        else if( itemMap.Count == 3 )
        {
            attachPointList.Add( sparkAttachPoint1 );
            attachPointList.Add( sparkAttachPoint2 );
            attachPointList.Add( sparkAttachPoint3 );
        }
        
        int idx = 0;
        foreach( KeyValuePair<int,int> item in itemMap )
        {
            DisplaySpark( item.Key, attachPointList[idx], item.Value );
            idx++;
        }
    }
	
    // Returns the number of sparks acquired this Mission
    private int CheckSparks( PlayerStatTracker playerStats )
    {
        // Clearing first lets ShouldShow and Start both call this without Add rejecting duplicate
        // keys.
        itemMap.Clear();
        
        PlayerMissionStats missionStats = playerStats.GetMissionStats();
		
        blueSparkItem = Singleton<DataModelManager>.Instance.DataModel.ItemForName("blueSpark");
        // A colour is skipped if its item is not in the data model or its count is zero.
        if ( blueSparkItem != null && missionStats.BlueSparks > 0 )
        {
            itemMap.Add( blueSparkItem.Id, missionStats.BlueSparks );
        }

        greenSparkItem = Singleton<DataModelManager>.Instance.DataModel.ItemForName("greenSpark");
        if( greenSparkItem != null && missionStats.GreenSparks > 0 )
        {
            itemMap.Add( greenSparkItem.Id, missionStats.GreenSparks );
        }

        redSparkItem = Singleton<DataModelManager>.Instance.DataModel.ItemForName("redSpark");
        if( redSparkItem != null && missionStats.RedSparks > 0 )
        {
            itemMap.Add( redSparkItem.Id, missionStats.RedSparks );
        }
        
        return itemMap.Count;
    }
    
    private void DisplaySpark( int itemId, Transform attachPoint, int sparkAmount  )
    {
        DataModel dataModel = Singleton<DataModelManager>.Instance.DataModel;
        Item item = dataModel.Items[itemId];
        GameObject rewardObject = (GameObject) Instantiate(SparkPrefab);
        RewardHolder rewardHolder = rewardObject.GetComponent<RewardHolder>();
        rewardHolder.Initialize(item, sparkAmount, attachPoint);
    }
    
    public override bool ShouldShow (PlayerStatTracker playerStats, ThriftProtocol.Mission.MissionFinishResponse serverResponse)
    {
        // The map built here is rebuilt again in Start, after initialization.
        return CheckSparks(playerStats) > 0;
    }
}
