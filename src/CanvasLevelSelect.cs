/*
 * Button handlers for the level-select pages. Each loads one scene by exact name: the tutorial,
 * levels 1 through 45, the main menu, or one of three level-select pages. Nothing here checks
 * GameState.levelsUnlocked; ButtonAvailability is the component that disables locked buttons.
 */
using UnityEngine;

public class CanvasLevelSelect : MonoBehaviour {
	public void TutorialButton () {
		// Scenes are found by their exact string name, so each name must match a scene included in
		// the build.
		Application.LoadLevel ("Tutorial");
	}
	
	public void Level1Button () {
		// Every LevelNButton below follows the same pattern and loads the scene named levelN in
		// lower case.
		Application.LoadLevel ("level1");
	}
	
	public void Level2Button () {
		Application.LoadLevel ("level2");
	}
	
	public void Level3Button () {
		Application.LoadLevel ("level3");
	}
	
	public void Level4Button () {
		Application.LoadLevel ("level4");
	}
	
	public void Level5Button () {
		Application.LoadLevel ("level5");
	}
	
	public void Level6Button () {
		Application.LoadLevel ("level6");
	}
	
	public void Level7Button () {
		Application.LoadLevel ("level7");
	}
	
	public void Level8Button () {
		Application.LoadLevel ("level8");
	}
	
	public void Level9Button () {
		Application.LoadLevel ("level9");
	}
	
	public void Level10Button () {
		Application.LoadLevel ("level10");
	}
	
	public void Level11Button () {
		Application.LoadLevel ("level11");
	}
	
	public void Level12Button () {
		Application.LoadLevel ("level12");
	}
	
	public void Level13Button () {
		Application.LoadLevel ("level13");
	}
	
	public void Level14Button () {
		Application.LoadLevel ("level14");
	}
	
	public void Level15Button () {
		Application.LoadLevel ("level15");
	}
	
	public void Level16Button () {
		Application.LoadLevel ("level16");
	}
	
	public void Level17Button () {
		Application.LoadLevel ("level17");
	}
	
	public void Level18Button () {
		Application.LoadLevel ("level18");
	}
	
	public void Level19Button () {
		Application.LoadLevel ("level19");
	}

	public void Level20Button () {
		Application.LoadLevel ("level20");
	}

	public void Level21Button () {
		Application.LoadLevel ("level21");
	}

	public void Level22Button () {
		Application.LoadLevel ("level22");
	}

	public void Level23Button () {
		Application.LoadLevel ("level23");
	}

	public void Level24Button () {
		Application.LoadLevel ("level24");
	}

	public void Level25Button () {
		Application.LoadLevel ("level25");
	}

	public void Level26Button () {
		Application.LoadLevel ("level26");
	}

	public void Level27Button () {
		Application.LoadLevel ("level27");
	}

	public void Level28Button () {
		Application.LoadLevel ("level28");
	}

	public void Level29Button () {
		Application.LoadLevel ("level29");
	}

	public void Level30Button () {
		Application.LoadLevel ("level30");
	}

	public void Level31Button () {
		Application.LoadLevel ("level31");
	}

	public void Level32Button () {
		Application.LoadLevel ("level32");
	}

	public void Level33Button () {
		Application.LoadLevel ("level33");
	}

	public void Level34Button () {
		Application.LoadLevel ("level34");
	}

	public void Level35Button () {
		Application.LoadLevel ("level35");
	}

	public void Level36Button () {
		Application.LoadLevel ("level36");
	}

	public void Level37Button () {
		Application.LoadLevel ("level37");
	}

	public void Level38Button () {
		Application.LoadLevel ("level38");
	}

	public void Level39Button () {
		Application.LoadLevel ("level39");
	}

	public void Level40Button () {
		Application.LoadLevel ("level40");
	}

	public void Level41Button () {
		Application.LoadLevel ("level41");
	}

	public void Level42Button () {
		Application.LoadLevel ("level42");
	}

	public void Level43Button () {
		Application.LoadLevel ("level43");
	}

	public void Level44Button () {
		Application.LoadLevel ("level44");
	}

	public void Level45Button () {
		Application.LoadLevel ("level45");
	}

	/// <summary>
	/// Returns to the main menu from any level-select page.
	/// </summary>
	public void MainMenuButton () {
		Application.LoadLevel ("MainMenu");
	}

	/// <summary>
	/// These three handlers move between the level-select pages.
	/// </summary>
	public void LevelSelect () {
		Application.LoadLevel ("LevelSelect");
	}

	public void LevelSelect2 () {
		Application.LoadLevel ("LevelSelect2");
	}

	public void LevelSelect3 () {
		Application.LoadLevel ("LevelSelect3");
	}
}
