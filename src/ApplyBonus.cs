/*
 * Handles a toggle that buys a bonus with coins. Each flag has a fixed cost: score 500, coins 500,
 * time 1000 and 54 1800. Switching a toggle on is undone if the selected bonuses together cost
 * more than GL.AmountsMonetsFull. Otherwise the menu coin count becomes the total minus that cost.
 * The toggle hides itself until GL.level reaches levelApply.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApplyBonus : MonoBehaviour
{
    public int levelApply = 0;
	
    void Start()
    {
        if (GL.OneStart && PlayerPrefs.HasKey("level"))
        {
            GL.level = PlayerPrefs.GetInt("level");
        }

        if (GL.level < levelApply)
        {
            gameObject.SetActive(false);
        }
    }
    

    private int CalculationSubtraction()
	{
        int PRsum = 0;
		if(GL.FlagScore)
		{
			PRsum += 500;
		}
		if(GL.FlagCoin)
		{
			PRsum += 500;
		}
		if(GL.FlagTime)
		{
			PRsum += 1000;
		}
		if(GL.Flag54)
		{
			PRsum += 1800;
		}
		return PRsum;
	}
	
	public void Apply(string id)
	{
		if(transform.GetComponent<Toggle>().isOn)
		{
			ChangeFlag(id, true);
			
			// Example: with 1200 coins and time (1000) already on, adding score (500) gives 1200 -
			// 1500 = -300, so the toggle is switched back off.
			if(GL.AmountsMonetsFull - CalculationSubtraction() < 0)
			{
                transform.GetComponent<Toggle>().isOn = false;
                ChangeFlag(id, false);
			} else {
                GL.AmountsMonetsMenu = GL.AmountsMonetsFull - CalculationSubtraction();
			}
			
		} else {
			ChangeFlag(id, false);
            GL.AmountsMonetsMenu = GL.AmountsMonetsFull - CalculationSubtraction();
		}
	}
	
	private void ChangeFlag(string id, bool state)
	{
		if(id == "score")
		{
			GL.FlagScore = state;

		} else if(id == "coins")
		{
			GL.FlagCoin = state;

		} else if(id == "time")
		{
			GL.FlagTime = state;

		} else if(id == "54")
		{
			GL.Flag54 = state;
		}
	}
}
