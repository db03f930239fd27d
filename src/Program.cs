/*
 * Program declares a public instance Main with an empty body.
 */
using UnityEngine;

public class Program{
	public void Main(){		
	}
}
