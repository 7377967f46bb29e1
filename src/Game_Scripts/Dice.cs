/*
 * Gives boardManager a roll from 1 to 6 (Range excludes 7), tagged with diceNumber.
 */
using UnityEngine;

public class Dice : MonoBehaviour {

	public int diceNumber;
	public BoardManager boardManager;

	public void rollDice(){
		boardManager.GetDiceRoll (Random.Range (1, 7), diceNumber);
	}
}
