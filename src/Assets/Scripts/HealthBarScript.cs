/*
 * Floating health bar for one employee: each frame it follows the employee's screen position at a
 * fixed pixel offset and shows the name from StatsHelper. The bar is visible while the employee is
 * hovered or hunger exceeds 0.8. As hunger grows, the foreground shrinks and shifts left, and its
 * colour blends from startColor toward endColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarScript : MonoBehaviour {

    private Vector3 position;
    private Vector3 mousePositionScreen;

    Image healthBarForeground;
    Image healthBarBackground;
    Text nameText;
    Vector3 startPos;

    public Color startColor;
    public Color endColor;

    public Employee employee;

    float[] rate;
    bool pos;

    Vector3 offset = new Vector3(80, 70);

    // Use this for initialization
    void Start()
    {
        position = new Vector3(0, 0, 0);
        // Children are found by index, so the prefab order must be background, foreground, then
        // name text.
        healthBarForeground = transform.GetChild(1).gameObject.GetComponent<Image>();
        healthBarBackground = transform.GetChild(0).gameObject.GetComponent<Image>();
        nameText = transform.GetChild(2).gameObject.GetComponent<Text>();
        startPos = healthBarForeground.rectTransform.position;

        healthBarForeground.color = startColor;
        setToolTipActive(false);

        // Per-channel change from start to end colour; colour = start + rate × hunger, so hunger 0
        // gives startColor and 1 gives endColor, with alpha 1 from the three-argument Color
        // constructor.
        rate = new float[] { (endColor.r - startColor.r), (endColor.g - startColor.g), (endColor.b - startColor.b) };

        if (endColor.r > startColor.r)
        {
            pos = true;
        }
        else
        {
            pos = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (employee != null)
        {
            position = Camera.main.WorldToScreenPoint(employee.transform.position);
            transform.position = position + offset;
            nameText.text = StatsHelper.employeeNames[employee.employeeIndex];

          
            if(employee.mouseOver | employee.hunger > 0.8f)
            {
                setToolTipActive(true);
                var scale = healthBarForeground.rectTransform.localScale;
                // For example, hunger 0 gives width scale 0.5, hunger 0.6 gives 0.2 and hunger 1
                // gives 0, while the bar moves left by hunger × 50 pixels.
                scale.x = 0.5f - employee.hunger / 2;
                healthBarForeground.rectTransform.localScale = scale;

                healthBarForeground.rectTransform.position = healthBarBackground.rectTransform.position + new Vector3(-employee.hunger * 50, 0 , 0);
            }
            else
            {
                setToolTipActive(false);
            }

            healthBarForeground.color = new Color(startColor.r + rate[0]*employee.hunger, startColor.g + rate[1]* employee.hunger, startColor.b + rate[2] * employee.hunger);
        }
    }

    void setToolTipActive(bool active)
    {
        healthBarForeground.gameObject.SetActive(active);
        healthBarBackground.gameObject.SetActive(active);
        nameText.gameObject.SetActive(active);
    }
}
