/*
 * Declares an empty class whose only constructor takes no arguments and does nothing.
 */
using UnityEngine;
using Zalmelix.Core.Controls;
using Zalmelix.Core;



public class CurveViewer
{
    
    public CurveViewer() {
    }
}
