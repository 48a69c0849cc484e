/*
 * Tracks consecutive matches with three indicator gems laid out in a row. AddCombo advances the
 * count and lights the next indicator. ResetCombo grants a white gem if the count reached
 * ComboMax, then clears the count and darkens all three. ComboIndicator calls ResetCombo when its
 * spin finishes after the count has reached ComboMax. While isActive is false, both methods do
 * nothing.
 */
using UnityEngine;

public class Combo : MonoBehaviour {
    
    public int ComboCount;
    public int ComboMax = 3;

    public GameObject ComboIndicator0;
    public GameObject ComboIndicator1;
    public GameObject ComboIndicator2;

    public GameObject IndicatorPrefab;

    public bool isActive = true;

    void Awake()
    {
        // Each indicator is spawned rotated 90 degrees about X. Its position is set to 0, 1 and 2
        // units along X from this object.
        GameObject ci0 = Instantiate(IndicatorPrefab, new Vector3(0, 0, 0), new Quaternion(0.7071068f, 0, 0, 0.7071068f)) as GameObject;
        ComboIndicator0 = ci0;
        ci0.transform.position = transform.position;

        GameObject ci1 = Instantiate(IndicatorPrefab, new Vector3(1, 0, 0), new Quaternion(0.7071068f, 0, 0, 0.7071068f)) as GameObject;
        ComboIndicator1 = ci1;
        ci1.transform.position = transform.position + new Vector3(1, 0, 0);
        
        GameObject ci2 = Instantiate(IndicatorPrefab, new Vector3(2, 0, 0), new Quaternion(0.7071068f, 0, 0, 0.7071068f)) as GameObject;
        ComboIndicator2 = ci2;
        ci2.transform.position = transform.position + new Vector3(2, 0, 0);
    }

	// Update is called once per frame
	void Update () {
	
	}

    public void Activate(bool active)
    {
        if (active)
        {
            ComboIndicator0.SetActive(true);
            ComboIndicator1.SetActive(true);
            ComboIndicator2.SetActive(true);
            isActive = true;
        }
        else
        {
            ComboIndicator0.SetActive(false);
            ComboIndicator1.SetActive(false);
            ComboIndicator2.SetActive(false);
            isActive = false;
        }

    }

    public bool AddCombo()
    {
        if (isActive)
        {
            ComboCount++;

            // The third call returns true. Later calls return false and light nothing until a
            // reset; only three indicators exist.
            switch (ComboCount)
            {
                case 1:
                    ComboIndicator0.GetComponent<ComboIndicator>().SetIndication(true);
                    return false;
                case 2:
                    ComboIndicator1.GetComponent<ComboIndicator>().SetIndication(true);
                    return false;
                case 3:
                    ComboIndicator2.GetComponent<ComboIndicator>().SetIndication(true);
                    return true;
                default:
                    return false;
            }
        }
        // Inactive combos neither count nor report.
        return false;
    }

    public void ResetCombo()
    {
        if (isActive)
        {
            // ComboMax defaults to 3, matching the three indicators, so a full chain earns one
            // white gem through the Board.
            if (ComboCount >= ComboMax)
            {
                GameObject.Find("Board").GetComponent<Board>().GenerateWhite(1);
            }
            // The count is cleared before darkening, so a new chain starts at indicator 0.
            ComboCount = 0;

            ComboIndicator0.GetComponent<ComboIndicator>().SetIndication(false);
            ComboIndicator1.GetComponent<ComboIndicator>().SetIndication(false);
            ComboIndicator2.GetComponent<ComboIndicator>().SetIndication(false);
        }
    }
}
