/*
 * Attaches an empty behaviour; its Start does nothing.
 */
using UnityEngine;

public class Ad_Nend : MonoBehaviour
{
	
	void Start ()
	{
		
	}
	
}
