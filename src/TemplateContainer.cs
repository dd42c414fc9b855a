/*
 * Builds four 9x9 templates in Awake, so they exist before any Start method reads them.
 * switchCameraForMap3D picks one by constellation number modulo the count. A 1 at [j, i] with j >
 * i joins star slots i and j with a line. The diagonal value at [s, s] indexes the colour array
 * for slot s.
 */
using UnityEngine;
using System.Collections.Generic;

public class TemplateContainer : MonoBehaviour
{
	public List<int[, ]> templates;

	void Awake ()
	{
		templates = new List<int[,]> ();
		int[, ] tmp = new int[9, 9];
		// Every link entry in all four templates lies below the diagonal, the only half that is
		// read. For example, [3, 0] joins slot 0 to slot 3.
		tmp [3, 0] = 1;
		tmp [2, 1] = 1;
		tmp [3, 1] = 1;
		tmp [4, 3] = 1;
		tmp [6, 3] = 1;
		tmp [5, 4] = 1;
		tmp [6, 4] = 1;
		tmp [7, 4] = 1;
		tmp [8, 4] = 1;
		// These diagonal values are identical in all four templates.
		tmp [0, 0] = 0; 
		tmp [1, 1] = 1; 
		tmp [2, 2] = 2; 
		tmp [3, 3] = 6; 
		tmp [4, 4] = 5; 
		tmp [5, 5] = 4; 
		tmp [6, 6] = 3; 
		tmp [7, 7] = 7; 
		tmp [8, 8] = 8; 
		templates.Add (tmp);
		// Each template needs a fresh array because the list keeps a reference to the one added.
		tmp = new int[9, 9];
		tmp [4, 0] = 1;
		tmp [3, 1] = 1;
		tmp [5, 1] = 1;
		tmp [4, 2] = 1;
		tmp [7, 3] = 1;
		tmp [6, 4] = 1;
		tmp [8, 4] = 1;
		tmp [7, 5] = 1;
		tmp [0, 0] = 0; 
		tmp [1, 1] = 1; 
		tmp [2, 2] = 2; 
		tmp [3, 3] = 6; 
		tmp [4, 4] = 5; 
		tmp [5, 5] = 4; 
		tmp [6, 6] = 3; 
		tmp [7, 7] = 7; 
		tmp [8, 8] = 8; 
		templates.Add (tmp);
		tmp = new int[9, 9];
		tmp [1, 0] = 1;
		tmp [3, 0] = 1;
		tmp [4, 1] = 1;
		tmp [4, 2] = 1;
		tmp [4, 3] = 1;
		tmp [5, 4] = 1;
		tmp [6, 4] = 1;
		tmp [7, 4] = 1;
		tmp [8, 5] = 1;
		tmp [8, 7] = 1;
		tmp [0, 0] = 0; 
		tmp [1, 1] = 1; 
		tmp [2, 2] = 2; 
		tmp [3, 3] = 6; 
		tmp [4, 4] = 5; 
		tmp [5, 5] = 4; 
		tmp [6, 6] = 3; 
		tmp [7, 7] = 7; 
		tmp [8, 8] = 8; 
		templates.Add (tmp);
		tmp = new int[9, 9];
		tmp [1, 0] = 1;
		tmp [3, 0] = 1;
		tmp [3, 1] = 1;
		tmp [4, 1] = 1;
		tmp [4, 2] = 1;
		tmp [5, 2] = 1;
		tmp [5, 4] = 1;
		tmp [7, 4] = 1;
		tmp [7, 6] = 1;
		tmp [8, 7] = 1;
		tmp [0, 0] = 0; 
		tmp [1, 1] = 1; 
		tmp [2, 2] = 2; 
		tmp [3, 3] = 6; 
		tmp [4, 4] = 5; 
		tmp [5, 5] = 4; 
		tmp [6, 6] = 3; 
		tmp [7, 7] = 7; 
		tmp [8, 8] = 8; 
		templates.Add (tmp);
	}

	void Update ()
	{

	}


	
}
