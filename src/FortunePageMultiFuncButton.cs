/*
 * Switches the button between three labels from the roulette state: spin when non-active and
 * actionable, stop while rotating, ok otherwise.
 */
using UnityEngine;

public class FortunePageMultiFuncButton : MonoBehaviour
{
	[SerializeField] GameObject _okLabel;
	[SerializeField] GameObject _spinLabel;
	[SerializeField] GameObject _stopLabel;
	GameObject[] _labels;

	/// <summary>
	/// Built on first use and cached, so later changes to the serialized fields are not picked up.
	/// </summary>
	GameObject[] Labels => _labels ?? (_labels = new GameObject[] { _okLabel, _spinLabel, _stopLabel });

	public void SetCurrentFortunePageState(FortunePage.RoulettState fortunePageState, bool isActiveForActions)
	{
		if (fortunePageState == FortunePage.RoulettState.NonActive && isActiveForActions)
		{
			ChangeActiveLabel(_spinLabel);
		}
		else if (fortunePageState == FortunePage.RoulettState.Rotate)
		{
			ChangeActiveLabel(_stopLabel);
		}
		else
		{
			ChangeActiveLabel(_okLabel);
		}
	}

	public void ChangeActiveLabel(GameObject newActiveObject)
	{
		foreach (var label in Labels)
		{
			// Toggles only labels whose state is wrong; a target not in the array hides all three.
			if (label.activeSelf != (label == newActiveObject))
			{
				label.SetActive(!label.activeSelf);
			}
		}
	}
}
