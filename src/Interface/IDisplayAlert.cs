/*
 * Declares an alert popup contract taking placeholder strings and a callback that receives a
 * string.
 */
using System;

namespace TeltaRel.Interface
{
	public interface IDisplayAlert
	{
		void DisplayAlertPopup(string[] placeholder, Action<string> ResetClicked);
	}
}
