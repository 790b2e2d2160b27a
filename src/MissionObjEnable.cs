/*
 * Shows a mission's name, picking the mission by parsing this object's name as an index.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionObjEnable : MonoBehaviour
{
    public Text missionTitle;
    void Start()
    {
        int nameIndex = int.Parse(gameObject.name);
        missionTitle.text = MissionManage.instance.missionObj[nameIndex].missionName;
    }

}
