/*
 * Level selection grid of 24 buttons, four rows of six, bound by path. Each enable gives every
 * button its state from LevelDatabase, its number and the click handler, and disabling removes the
 * handlers. A click reports the button's index through OnSelectLevel.
 */
using Hello.GUI;
using Hello.Validation;
using System.Collections.Generic;
using System;

public class SelectLevelView : View
{
	public Action<int> OnSelectLevel;
    private List<LevelButton> buttons;
	public SimpleButton buttonHome {get; set;}

	protected override void OnValidateGUIElement(ValidationResultHandler pResultHandler)
	{
		buttonHome = GetElement<SimpleButton>("*/Button Home");
		
        buttons = new List<LevelButton>();
		for(int row = 1; row <= 4; row ++)
		{
			for(int col = 1; col <= 6; col ++)
			{
                // Buttons are listed row by row, so row 2, column 1 is index 6 and shows level 7.
                LevelButton button = GetElement<LevelButton>(string.Format("*/LevelRow-{0}/LevelButton-{1}", row, col));
				buttons.Add(button);
			}
		}
	}

	protected override void OnViewEnabled()
	{		
        for(int i = 0; i < buttons.Count; i ++)
        {
            LevelButton button = buttons[i];
            button.onClick = OnClickLevelButton;
            // Level ids are 1-based, so button index i shows level i + 1.
            button.SetState(LevelDatabase.GetLevelState(i+1));
			button.SetText((i+1).ToString());                       
        }
	}

	protected override void OnViewDisabled()
	{
        foreach(LevelButton button in buttons)
            button.onClick = null;
	}

    private void OnClickLevelButton(SimpleButton pButton)
    {
        // Sends the zero-based index, one less than the number shown: clicking button 7 sends 6.
        OnSelectLevel(buttons.FindIndex(p=> p == pButton));        
    }
}
