/*
 * Makes sure every save file in its list exists. Init fills the list with xmlName entries and has
 * XMLManager.CreateXml create each one in persistent data. Files that already exist are left
 * untouched.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataManager {
    private List<string> dataxmls=new List<string>();
    public DataManager()
    {

    }

    public void DataPath() {
     
        dataxmls.Add(xmlName.personalGameInfo);
        dataxmls.Add(xmlName.personalAchievementInfo);
        dataxmls.Add(xmlName.playerInfoData);
        dataxmls.Add(xmlName.starMapInfo);
        dataxmls.Add(xmlName.starUnLockInfo);
        dataxmls.Add(xmlName.firstGame);
        dataxmls.Add(xmlName.UnLockIllimited);
        dataxmls.Add(xmlName.GarbageImageUnLock);
        
    }
    public void Init() {
        DataPath();
        for(int i=0;i<dataxmls.Count;i++)
        {
            XMLManager.CreateXml(dataxmls[i], PathEnum.PerpetualTXT);
        }
      
    }
}
