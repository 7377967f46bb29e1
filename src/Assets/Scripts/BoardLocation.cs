/*
 * Holds one space on the board: what currently stands on it, any orb on it, and links to the
 * spaces reached by moving forward (boardLocationNeighbours) or backward (boardLocationPrevious),
 * which BoardManager walks to build movement paths.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoardLocation : MonoBehaviour
{
    public GameObject occupiedBy;
    public GameObject orb;
    public List<BoardLocation> boardLocationNeighbours = new List<BoardLocation>();
    public List<BoardLocation> boardLocationPrevious = new List<BoardLocation>();

    void Update() {

    }

    private void OnDrawGizmos()
    {
        for (int i = 0; i < boardLocationNeighbours.Count; i++)
        {
            if(boardLocationNeighbours[i])
            {
                Gizmos.color = Color.blue;
                // Each link is drawn only to the midpoint between the two spaces, so a forward
                // link (blue) and a backward link (yellow) between the same pair show as two
                // halves meeting in the middle.
                Gizmos.DrawLine(this.transform.position, (this.transform.position + boardLocationNeighbours[i].transform.position) * 0.5f);
            }
            
            
        }
        for (int i = 0; i < boardLocationPrevious.Count; i++)
        {

            if (boardLocationPrevious[i])
            {
                Gizmos.color = Color.yellow;

                Gizmos.DrawLine(this.transform.position, (this.transform.position + boardLocationPrevious[i].transform.position) * 0.5f);
            }

        }
    }

}
