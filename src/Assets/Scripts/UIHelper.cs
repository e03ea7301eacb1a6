/*
 * Static state shared between scripts: tooltip text, employee index, hunger (initially -1), menu
 * manager, canvas and floor counter.
 */
using UnityEngine;

public class UIHelper {
    public static string toolTipText;
    public static Vector3 targetPosition;
    public static int currentEmployeeIndex = 0;
    public static float hunger = -1f;
    public static GameMenuManager gameMenuManager;
    public static Canvas uiCanvas;
    public static ProduceCounter timeMachineFloor;
}
