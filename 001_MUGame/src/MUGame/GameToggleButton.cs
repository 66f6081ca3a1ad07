/*
 * Declares a toggle button that adds nothing to GameCheckBox.
 */
using UnityEngine;
namespace MUGame
{
	public class GameToggleButton : GameCheckBox
	{
	}
};
