/*******************************************************************
 * 
 * ObjectivesManager class handles EnableObjectivesPopup and DisableObjectivesPopup
 * functionality and also show Objectives and handles the completion 
 * of objective and gives reward accordingly.
 * 
 * ***************************************************************** */

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs a chain of goals: progress is set through CurrentObjectiveCount, and
/// CheckObjectiveComplition pays the current goal's rewards and moves on to the next goal.
/// </summary>
public class ObjectivesManager : Singleton<ObjectivesManager>
{
    [System.Serializable]
    public class ObjectivesInEachGoal
    {
        /// <summary>
        /// Only Building goals show a count/target line in the panel; Other hides that line.
        /// </summary>
        public enum ObjectType { Building, Other };

        public int buildingType;
        public int seedType;
        public string task;
        public int target;
        public int xpReward;
        public int coinsReward;
        public int increamenter;
        public int upgradeLevel;

        public ObjectType _objectType;
    }

    /// <summary>
    /// Indexed by objectiveNo, so it needs at least TotalObjectiveCount entries.
    /// </summary>
    public ObjectivesInEachGoal[] goals;

    /// <summary>
    /// This count, not goals.Length, decides when the chain ends and the coming-soon panel appears.
    /// </summary>
    public int TotalObjectiveCount;
    public GameObject ObjectivePanel;
    public GameObject comingSoonPanel;
    public GameObject objectiveCompletePopup;
    public Text ObjectiveText, targetText, xpRewardText, coinRewardText, objectiveCountText;

    public int CurrentObjectiveCount
    {
        get { return currentObjectiveCount; }
        set { currentObjectiveCount = value; }
    }
    public int ObjectiveNo
    {
        get { return objectiveNo; }
        set { objectiveNo = value; }
    }

    /// <summary>
    /// Static, so every instance and both properties share one value, which lasts across scene
    /// loads.
    /// </summary>
    static int currentObjectiveCount;
    static int objectiveNo;

	void Start () 
	{
	
	}
	
	void Update () 
	{
        // Pressing P only shows the completion popup; it pays nothing and does not advance the
        // goal.
        if(Input.GetKeyDown(KeyCode.P))
        {
            objectiveCompletePopup.SetActive(true);
            Singleton<PopupManager>.Instance.PopupScaleInStart(objectiveCompletePopup , objectiveCompletePopup.transform.GetChild(0).gameObject);
        }
	}

    /*----------------------------------------------------------------------------
     * Function Name: ClosePanel
     * 
     * Description: Closes Objectives Popup.
     * 
     * Return Type: void
     * 
     ---------------------------------------------------------------------------*/

    public void ClosePanel(GameObject obj)
    {
        // The panel to close comes in as a parameter, so one handler can close any popup passed to
        // it.
        obj.SetActive(false);
        Singleton<SoundController>.Instance.TapSound();
    }

    /*----------------------------------------------------------------------------
    * Function Name: OnEnable
    * 
    * Description: Load Objectives.
    * 
    * Return Types : None.
    * ---------------------------------------------------------------------------*/

    void OnEnable()
    {
        // The same refresh also runs when an ObjectivesEnable object is activated.
        LoadObjectives();
    }

    /*----------------------------------------------------------------------------
     * Function Name: LoadObjectives
     * 
     * Description: Loads Objective list.
     * 
     * Return Types : void
     * ---------------------------------------------------------------------------*/

    public void LoadObjectives()
    {
        // Past the last goal the panel text stays as it was and the coming-soon panel opens
        // instead.
        if (CheckForObjectiveNoValidity( ))
        {
            // objectiveNo starts at 0, so the first goal is labelled "Objective 1:".
            objectiveCountText.text = "Objective " + (objectiveNo + 1) + ":";
            ObjectiveText.text = goals[objectiveNo].task;
            
        if (goals[ObjectiveNo]._objectType == ObjectivesInEachGoal.ObjectType.Building)
            {
                targetText.gameObject.SetActive(true);
                // Shows progress against the target, e.g. "3/5".
                targetText.text = currentObjectiveCount.ToString() + "/" + goals[ObjectiveNo].target.ToString();
            }
            else
            {
                targetText.gameObject.SetActive(false);
            }
            xpRewardText.text = "+" + goals[ObjectiveNo].xpReward.ToString();
            coinRewardText.text = "+" + goals[ObjectiveNo].coinsReward.ToString();
        }
        else
        {
            Debug.Log("No More Objectives");
            ObjectivesComingSoonPopupEnable();
        }

    }

    /*----------------------------------------------------------------------------
     * Function Name: ObjectivesComingSoonPopupEnable
     * 
     * Description: Enables Objectives Coming Soon popup.
     * 
     * Return Types : void
     * ---------------------------------------------------------------------------*/
    public void ObjectivesComingSoonPopupEnable()
    {
        comingSoonPanel.SetActive(true);
    }

    /*----------------------------------------------------------------------------
     * Function Name: CheckObjectiveComplition
     * 
     * Description: Checks Objective is complete or not.
     * 
     * Return Types : void
     * ---------------------------------------------------------------------------*/

    public void CheckObjectiveComplition()
    {
        // The >= test lets an overshoot still complete. ObjectiveNo must index goals here, because
        // this method does not check it against TotalObjectiveCount.
        if (CurrentObjectiveCount >= goals[ObjectiveNo].target)
        {
            // The count is reset before paying, so the next goal starts from zero.
            CurrentObjectiveCount = 0;
            GiveReward();
            Singleton<DataControl>.Instance.SaveGame();
        }
    }

    /*----------------------------------------------------------------------------
     * Function Name: GiveReward
     * 
     * Description: Gives Reward.
     * 
     * Return Types : void
     * ---------------------------------------------------------------------------*/

    public void GiveReward()
    {
        Singleton<LevelManager>.Instance.AddXP(goals[ObjectiveNo].xpReward);
        Singleton<LevelManager>.Instance.AddCoins(goals[ObjectiveNo].coinsReward);
        // The rewards are read before this increment, so they belong to the goal just finished;
        // afterwards ObjectiveNo may equal TotalObjectiveCount, which LoadObjectives treats as no
        // more objectives.
        ObjectiveNo++;
        Singleton<PopupManager>.Instance.PopupScaleInStart(objectiveCompletePopup, objectiveCompletePopup.transform.GetChild(0).gameObject);
        objectiveCompletePopup.SetActive(true);
        Debug.Log("Lelay bhai Reward!");
    }

    /*----------------------------------------------------------------------------
     * Function Name: CheckForObjectiveNoValidity
     * 
     * Description: Checks for Objective No. validity, if out of range of 
     * totalObjectiveCount then Objectives Comming soon popup appears.
     * 
     * Return Types : bool
     * 
     * ---------------------------------------------------------------------------*/

    public bool CheckForObjectiveNoValidity( )
    {
        // With TotalObjectiveCount 10, numbers 0 to 9 pass and 10 brings up the coming-soon panel.
        if (ObjectiveNo < TotalObjectiveCount)
        {
            return true;
        }
        return false;
    }
}
