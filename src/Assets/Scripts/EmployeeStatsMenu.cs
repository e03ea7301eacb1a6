using UnityEngine;
using UnityEngine.UI;

/* Menu 7: the name and stats of the employee that was clicked. GameMenuManager.CloseMenu hides it again. */
public class EmployeeStatsMenu : MonoBehaviour {

    public Text nameText;
    public Text statsText;

    public void Open(int employeeIndex)
    {
        gameObject.SetActive(true);
        nameText.text = StatsHelper.employeeNames[employeeIndex];
        statsText.text = string.Join(", ", StatsHelper.employeeStats[employeeIndex]);
    }
}
