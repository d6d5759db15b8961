/*
 * Turns WinForms controls into spoken descriptions: a button's text plus Strings.BUTTON and an
 * Alt-key hint, a checkbox's state and its caption with the mnemonic marker removed, and label or
 * form captions followed by a pause. Each "& " marks a mnemonic prefix, while "&&" is a literal
 * ampersand. getHotkey and removeHotkey apply these rules by scanning the same way.
 */
using System;
using System.Windows.Forms;
using System.Resources;

									
namespace OutlookOutloud
{
	/// <summary>
	/// Utility functions for the grpahical user interface.
	/// </summary>
    public class FormTools
    {	

    
       	public static string makePlayStringButton (System.Windows.Forms.Button aButton)
	    {
	    
		    string buttonString = aButton.Text;
		    
		    buttonString += Strings.BUTTON;
		    buttonString += ".  ";
		    
		    buttonString += makeAltString(aButton.Text);
		    
		    return (buttonString);
	    }

       	public static string makePlayStringCheckbox (System.Windows.Forms.CheckBox aCheckBox)
	    {
		    string buttonString = Strings.CHECKBOX;
		    
		    buttonString += aCheckBox.Checked? Strings.SELECTED : Strings.UNSELECTED;
		    buttonString += ": ";		    
		    buttonString += removeHotkey(aCheckBox.Text);
		    buttonString += ".  ";	
		    return (buttonString);
	    }
    	
       	public static string makePlayStringLabel (System.Windows.Forms.Label aLabel)
	    {
		    string buttonString = aLabel.Text;
		    buttonString += "  ";	
		    return (buttonString);
	    }   	

       	public static string makePlayStringForm (System.Windows.Forms.Form aForm)
	    {
		    string buttonString = aForm.Text;
		    buttonString += ".  ";	
		    return (buttonString);
	    }    	
	    	    	
       	/// <summary>
       	/// getHotkey returns '&amp;' as a sentinel when there is no mnemonic, so the hint is left
       	/// out.
       	/// </summary>
       	private static string makeAltString (string aText)
	    {
		    char hotKey = getHotkey(aText);

		    if (hotKey == '&')
			    return "";
		    else
			    return Strings.USE_ALT + hotKey + ".  ";
	    }	

	    /// <summary>
	    /// Returns the character after the first single "&amp;". Each "&amp;&amp;" pair is skipped
	    /// two characters at a time. For example, "Sa&amp;ve" gives 'v'. "A&amp;&amp;B" skips the
	    /// pair at index 1, finds no other "&amp;", and gives '&amp;'. A trailing lone "&amp;" also
	    /// gives '&amp;'.
	    /// </summary>
	    private static char getHotkey(string aString)
	    {
		    int pos = 0;
		    while (pos >= 0 && pos < aString.Length)
		    {
			    pos = aString.IndexOf("&", pos);
			    if (pos >= 0)
			    {
				    int tempPos = aString.IndexOf("&&", pos);
				    if (tempPos != pos)
				    {
					    if (pos + 1 < aString.Length)
						    return aString[pos + 1];
					    break;
				    }
				    else
					    pos+=2;
			    }
		    }
		    return '&';
	    }	

	    /// <summary>
	    /// Deletes only the first single "&amp;", then collapses every "&amp;&amp;" to "&amp;". For
	    /// example, "&amp;Save &amp;&amp; Exit" becomes "Save &amp; Exit", and "A&amp;&amp;&amp;B"
	    /// becomes "A&amp;B".
	    /// </summary>
	    private static string removeHotkey(string aString)
	    {
		    int pos = 0;
		    while (pos >= 0 && pos < aString.Length)
		    {
			    pos = aString.IndexOf("&", pos);
			    if (pos >= 0)
			    {
				    int tempPos = aString.IndexOf("&&", pos);
				    if (tempPos != pos)
				    {
					    string tempString = aString.Remove(pos, 1);
					    return tempString.Replace("&&", "&");
				    }
				    else
					    pos+=2;
			    }
		    }

		    return aString.Replace("&&", "&");
	    }
    }
}
