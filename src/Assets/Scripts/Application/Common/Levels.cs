/*
 * Holds string identifiers as constants, each equal to its own field name, so that code naming a
 * level refers to one shared value instead of repeating a literal.
 */
using UnityEngine;

public class Levels
{
	public const string Boot			= "Boot";
	
	public const string Logo			= "Logo";
	public const string UnityChanLogo	= "UnityChanLogo";

	public const string Title			= "Title";
	public const string Menu			= "Menu";
	public const string Option			= "Option";
	public const string Setumei			= "Setumei";
	public const string Tutorial		= "Tutorial";
	public const string Matching		= "Matching";
	
	public const string Lobby			= "Lobby";	
	public const string Game			= "Game";
	public const string Album			= "Album";
}
