/*
 * Keeps a save slot's terrain as one in-memory string of numbered block sections, found with plain
 * IndexOf on tags rather than XML parsing. The PlayerPrefs value "saveNum" selects the file
 * SaveData<n>.xml under persistentDataPath. Start reads the last end position and the whole file,
 * then broadcasts loadBlock for the blocks around the player's block. checkBlock loads an existing
 * block or requests a new one, while CreateXML and replaceLastPos append to the string.
 * saveTerrainData writes the string back on quit, on pause and before the prophecy scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
 
[System.Serializable]
public class xmlManager : MonoBehaviour {
    UserData newData ;
    string _FileLocation;
    string _FileName = "SaveData.xml";
    UserData myData;
    string _data;
    Vector3 VPosition;
    int saveNum;
    string terrainContent;
 
    public IEnumerator Start() {
        _FileLocation = Application.persistentDataPath;
        if(Network.isClient){
            // Only Update is switched off; this coroutine still runs through the file read below.
            enabled = false;
        }
        
        saveNum = PlayerPrefs.GetInt("saveNum");
        _FileName = "SaveData" + saveNum + ".xml";
        
        int checkMode = PlayerPrefs.GetInt("gameMode" + saveNum);
        int playerBlock;
        
        // Mode 1 resumes from the checkpoint block stored by saveTerrainData; other modes resume
        // from the last player block.
        if(checkMode == 1){
            playerBlock = PlayerPrefs.GetInt("saveBlock" + saveNum);
        }
        else{
            playerBlock = PlayerPrefs.GetInt("playerBlock" + saveNum);
        }
        
        // Reads the file directly; File.OpenText throws if the save file does not exist yet.
        getLastEndPosition();
        yield return new WaitForEndOfFrame();
        StreamReader r = File.OpenText (_FileLocation + "/" + _FileName);
        string _info = r.ReadToEnd();
        r.Close();
        terrainContent = _info;
        // A playerBlock of -1 skips block loading.
        if(playerBlock != -1){
            // Block 5 loads blocks 2 through 8, block 0 loads 0 through 3, and a value such as -2
            // reaches only 0 and 1, because checkPreviousBlock skips negatives.
            if(playerBlock > 0){
                for(int i=-3;i<4;i++){
                    checkPreviousBlock(playerBlock + i);
                }
            }
            else{
                for(int i=0;i<4;i++){
                    checkPreviousBlock(playerBlock + i);
                }
            }
        }
    }
 
    public void Awake(){
        Debug.Log(Application.persistentDataPath);
        myData = new UserData ();
    }
 
    public void addBlockSave(GameObject theBlock){
        // Each call replaces newData with a record of the block's position and GameObject name;
        // terrainContent is not touched.
        newData = new UserData ();
        newData.block = new DemoData ();
        newData.block.x = theBlock.transform.position.x;
        newData.block.y = theBlock.transform.position.y;
        newData.block.z = theBlock.transform.position.z;
        newData.block.type = theBlock.name;
    }
 
    public void CreateXML(string lineInfo) {
        // Appended lines reach disk only at the next saveTerrainData.
        terrainContent = terrainContent + "\n" + lineInfo;
    }
 
    public void LoadXML(){
        // Targets the block before the stored current block.
        int currentBlock = PlayerPrefs.GetInt("currentBlock" + saveNum) - 1;
        string blockContent = null;
        int openIndex = terrainContent.IndexOf("<" + currentBlock + ">");
        int closeIndex = terrainContent.IndexOf("</" + currentBlock + ">");
        string closer = "</" + currentBlock + ">";
        if(openIndex > -1){
            blockContent = terrainContent.Substring(openIndex, closeIndex - openIndex + closer.Length);
        }
    }
    
    public void checkBlock(int blockNumber){
        string content = null;
        // Searching "<3>" cannot match "<13>" or "</3>", because the number must follow '<'
        // directly; the first occurrence wins.
        int openIndex = terrainContent.IndexOf("<" + blockNumber + ">");
        int closeIndex = terrainContent.IndexOf("</" + blockNumber + ">");
        string closer = "</" + blockNumber + ">";
        if(openIndex != -1){
            // The section includes both tags. A closing tag that is missing, or that comes before
            // the opening tag, gives a negative length and Substring throws.
            content = terrainContent.Substring(openIndex, closeIndex - openIndex + closer.Length);
            BroadcastMessage("loadBlock",content,SendMessageOptions.DontRequireReceiver);
        }
        else{
            // Only a block not yet in the string updates currentBlock before asking for it to be
            // spawned.
            PlayerPrefs.SetInt("currentBlock" + saveNum,blockNumber);
            BroadcastMessage("spawnNewBlock",blockNumber,SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public void checkPreviousBlock(int blockNumber){
        // Negative block numbers are ignored without a message.
        if(blockNumber >= 0){
            string content = null;
            int openIndex = terrainContent.IndexOf("<" + blockNumber + ">");
            int closeIndex = terrainContent.IndexOf("</" + blockNumber + ">");
            string closer = "</" + blockNumber + ">";
            if(openIndex != -1){
                content = terrainContent.Substring(openIndex, closeIndex - openIndex + closer.Length);
                BroadcastMessage("loadBlock",content,SendMessageOptions.DontRequireReceiver);
            }
            else{
                print ("ERROR, NO PREVIOUS BLOCK WAS FOUND.");
            }
        }
    }
    
    public void OnApplicationQuit(){
        saveTerrainData(true);
    }
    
    public void OnApplicationPause(){
        saveTerrainData(true);
    }
    
    public void doProphecySave(){
        saveTerrainData(true);
        Application.LoadLevel("prophecy");
    }
    
    public void saveTerrainData(bool savePos){
        // Requires GUI/Inventory to carry an inventoryManager; the achievement manager is
        // optional.
        inventoryManager inventory = (inventoryManager)GameObject.Find("GUI/Inventory").GetComponent(typeof(inventoryManager));
        float distanceTraveled = inventory.getDistanceTraveled();
        GameObject achieveObj = GameObject.Find("achievementManager");
        if(achieveObj != null){
            achieveObj.SendMessage("updateDistanceLeaderboard",distanceTraveled);
        }
        //save player position
        if(savePos){
            int gameModeCheck = PlayerPrefs.GetInt("gameMode" + saveNum);
            // In mode 1 the live player position and block are copied into the save keys that
            // Start reads next session.
            if(gameModeCheck == 1){
                PlayerPrefs.SetFloat("saveX" + saveNum,PlayerPrefs.GetFloat("playerX" + saveNum));
                PlayerPrefs.SetFloat("saveY" + saveNum,PlayerPrefs.GetFloat("playerY" + saveNum));
                PlayerPrefs.SetInt("saveBlock" + saveNum,PlayerPrefs.GetInt("playerBlock" + saveNum));
            }
        }
        // Before Start has read the file there is nothing to write, and writing would empty it.
        if(terrainContent == null){
            return;
        }
        StreamWriter TC_Writer = null;

        string _FileLoc = _FileLocation + "/" + _FileName;
        FileInfo TC_Info = new FileInfo (_FileLoc);
        // Either way the file ends up holding exactly terrainContent.
        if (!TC_Info.Exists) {
            TC_Writer = TC_Info.CreateText ();

        } 
        else {
             
            TC_Info.Delete ();
            TC_Writer = TC_Info.CreateText ();
        }
        TC_Writer.Write (terrainContent);
        TC_Writer.Close ();
        
    }
    
    public void getLastEndPosition(){
        // Reads the file on disk because Start calls this before terrainContent is assigned.
        StreamReader r = File.OpenText (_FileLocation + "/" + _FileName);
        string _info = r.ReadToEnd();
        string content = null;
        r.Close();
        int openIndex = _info.IndexOf("<lastEndPosition>");
        int closeIndex = _info.IndexOf("</lastEndPosition>");
        string closer = "</lastEndPosition>";
        if(openIndex != -1){
            content = _info.Substring(openIndex, closeIndex - openIndex + closer.Length);
            int xFirst = content.IndexOf("<x>");
            int xLast = content.IndexOf("</x>");
            // The +3 skips "<x>"; for "<x>12.5</x>", xFirst 0 and xLast 7 give Substring(3,4) =
            // "12.5".
            string xString = content.Substring(xFirst+3,xLast-xFirst-3);
            float xValue = UnityScript.Lang.UnityBuiltins.parseFloat(xString);
            int yFirst = content.IndexOf("<y>");
            int yLast = content.IndexOf("</y>");
            string yString = content.Substring(yFirst+3,yLast-yFirst-3);
            float yValue = UnityScript.Lang.UnityBuiltins.parseFloat(yString);
            BroadcastMessage("receiveLastEndPosition",new Vector3(xValue,yValue,0));
        }
        else{
            // A file without the tag yields the default position (111.5, 0, 0).
            BroadcastMessage("receiveLastEndPosition",new Vector3(111.5f,0,0));
        }
    }
    
    public void replaceLastPos(Vector3 newPos){
        print ("LAST POS SHOULD HAVE BEEN REPLACED");
        string tag = "lastEndPosition";
        // Up to ten passes, each removing the first lastEndPosition section and any identical
        // copies, stopping when none is left.
        for(int j=0;j<10;j++){
            string _info = terrainContent;
            int openIndex = _info.IndexOf("<" + tag + ">");
            if(!(openIndex != -1)){
                j = 10;
                break;
            }
            string closer = "</" + tag + ">";
            int closeIndex = _info.IndexOf("</" + tag + ">");
            int startIndex = openIndex;
            int stopIndex = closeIndex - openIndex + closer.Length;
            // One character past the closing tag, usually the newline, is removed too, clipped at
            // the string's end; doubled newlines are then collapsed.
            int removeLength = Mathf.Min(stopIndex + 1, _info.Length - startIndex);
            string removeContent = _info.Substring(startIndex,removeLength);
            _info = _info.Replace(removeContent,string.Empty);
            _info = _info.Replace("\n\n","\n");
            terrainContent = _info;
        }
        // The single fresh section goes at the end, in the format getLastEndPosition parses.
        terrainContent = terrainContent + "\n" + "<" + tag + ">" + "<x>" + newPos.x + "</x>" + "<y>" + newPos.y + "</y>" + "</" + tag + ">";
    }
}
