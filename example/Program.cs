/*
 * Resets the engine host, starts the receipt server, loads the menus for one 1/30 s frame, then
 * runs typed commands until input ends.
 */
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		EngineHost.Reset();
		InAppHandler.receiptServerUrl = ReceiptServer.Start();
		Scenes.Register();
		Application.LoadLevel("Menus");
		EngineHost.Step(1f / 30f);
		string line;
		while ((line = Console.ReadLine()) != null)
			Commands.Execute(line);
	}
}
