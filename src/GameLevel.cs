/*
 * LevelData is the plain record GameCtrl builds for each level. GameLevel sits on a level prefab
 * and gives the start and target points, returning the world origin when a point is unassigned.
 */
using UnityEngine;

public class LevelData
{
    public int id;
    public float time;
    public string tip;
    public string levelName;
    public ECtrlType ctrlType;
}

public class GameLevel : MonoBehaviour
{
    public int levelTime;

    public string levelTipKey;

    public Transform posTsf;
    public Transform posTarget;

    public bool isContrary;

	// Use this for initialization
	void Start () {
	
	}

	void Update () {
	
	}
	
    public void Release()
    {
    }


    public Vector3 GetStartPos()
    {
        if (null == posTsf)
        {
            return Vector3.zero;
        }
        return posTsf.position;
    }

    public Vector3 GetTargetPos()
    {
        if (null == posTarget)
        {
            return Vector3.zero;
        }
        return posTarget.position;
    }
}
