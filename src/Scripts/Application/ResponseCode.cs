/*
 * Names the numeric response code that the application treats as success.
 */
using UnityEngine;

public class ResponseCode
{
	// OK!
	public const int OK = 200;
}
