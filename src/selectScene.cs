/*
 * A component with two index-taking button handlers, both with empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;


public class selectScene : MonoBehaviour
{

	public void  backButton(int index)
    {
    }

    public void selectButton(int index)
    {
        
    }
}
