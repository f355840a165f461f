/*
 * Holds a guide dialog: the lines, and the panel and button the guide points at. GayRobotController
 * hands them to GuideMgr.ShowGuideWithTalks.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoadGuideTrigger : MonoBehaviour
{
    public List<string> _talks = new List<string>();
    public string _panelName;
    public string _btnName;
}
