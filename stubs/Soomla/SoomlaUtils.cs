// A plain stand-in of the Soomla store plug-in, written for this project: only what the game's
// scripts call. This file: the logging helper.
using System;

namespace Soomla
{
	public static class SoomlaUtils
	{
		/// <summary>
		/// Writes "tag: message" as one line to standard error.
		/// </summary>
		public static void LogDebug(string tag, string message)
		{
			Console.Error.WriteLine(tag + ": " + message);
		}
	}
}
