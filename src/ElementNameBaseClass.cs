using System.Collections.Generic;
using System.Linq;
using UnityEngine;



public class ElementNameBaseClass // Must inheritate from this in order to access SetElementName
{
    [HideInInspector] public string elementName; // This variable is not supposed to be seen



    // Set the name of the element from an enum, inserting a space before every character that is not lower case: CardDefault ===> Card Default 
    public void SetElementName(System.Enum _nameIdentifier)
    {
        // An empty name throws here, because the first character is read without a length check.
        char[] resNameArray = _nameIdentifier.ToString().ToCharArray();

        List<char> names = new List<char>
        {
            resNameArray[0]
        };

        for (int x = 1; x < resNameArray.Length; x++)
        {
            // Digits and symbols equal their upper case too, so "Card2" becomes "Card 2" and
            // "UIPanel" becomes "U I Panel".
            if (char.ToUpper(resNameArray[x]) == resNameArray[x])
            {
                names.Add(' ');
            }
            names.Add(resNameArray[x]);
        }       

        elementName = new string(names.ToArray());
    }

    // Set the name of the element from a string, inserting a space before every character that is not lower case: CardDefault ===> Card Default 
    public void SetElementName(string _nameIdentifier)
    {
        // An empty string throws here; null throws on ToCharArray.
        char[] resNameArray = _nameIdentifier.ToCharArray();

        List<char> names = new List<char>
        {
            resNameArray[0]
        };

        for (int x = 1; x < resNameArray.Length; x++)
        {
            if (char.ToUpper(resNameArray[x]) == resNameArray[x])
            {
                names.Add(' ');
            }
            names.Add(resNameArray[x]);
        }       

        elementName = new string(names.ToArray());
    }


}
