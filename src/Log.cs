using System;
using UnityEngine;

/// <summary>
/// The game's log: formats the message, stamps it with AppConfig's log format and hands it to the
/// engine's Debug.
/// </summary>
public static class Log
{
	public static void Debug(string format, params object[] args)
	{
		UnityEngine.Debug.Log(Format("DEBUG", format, args));
	}

	public static void Info(string format, params object[] args)
	{
		UnityEngine.Debug.Log(Format("INFO", format, args));
	}

	public static void Warning(string format, params object[] args)
	{
		UnityEngine.Debug.LogWarning(Format("WARNING", format, args));
	}

	public static void Error(string format, params object[] args)
	{
		UnityEngine.Debug.LogError(Format("ERROR", format, args));
	}

	private static string Format(string level, string format, params object[] args)
	{
		string message = (args == null || args.Length == 0) ? format : string.Format(format, args);
		string logFormat = Application.isEditor ? AppConfig.editorLogFormat : AppConfig.deviceLogFormat;
		// {0} message, {1} caller, {3} time, {4} level, {5} frame; {2} is not used.
		return string.Format(logFormat, message, string.Empty, string.Empty, DateTime.Now.ToString("HH:mm:ss.fff"), level, Time.frameCount);
	}
}
