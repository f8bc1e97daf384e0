/*
 * Turns parsed screen objects into animation settings: text data links for text, numeric display
 * and input fields, and command animations for the button types. Each generator replaces the
 * caller's animation through the ref parameter, then picks a branch by the exact string in
 * obj.typeObject and fills in properties. Tag expressions pass through ConvertExpression, which
 * parses them and renders IWS or VBScript text with the FtGlobal.prefix tag prefix. AnalyzeCaption
 * rewrites placeholder captions into inline brace expressions. Errors are logged through
 * FtGlobal.Log with FtGlobal.currentFileGenerating and not rethrown. Several branches also modify
 * the source object's caption or parameterList in place.
 */
using System;
using System.Linq;

namespace FTConverter.ObjectsScreen
{
    public partial class GenerateScreenObjects
    {
        #region Animations
        /// <summary>
        /// Generate Animation TextDataLink
        /// </summary>
        public void GenerateScreenAnimationTextDataLink(ref AnimationBase animation, ScreenFT.Base obj, FactoryTalkParser facTalkParser)
        {
            // Any exception below is logged once by the outer catch, for example a cast to
            // ScreenFT.Text that fails or an int.Parse that fails. The caller still receives the
            // new TextDataLinkType with whatever was set before the failure.
            try
            {
                // Records the object being converted in the shared FtGlobal field before any other
                // work. In this method the log calls use obj.name directly.
                FtGlobal.currentObjectGenerating = obj.name;
                // The ref argument is discarded and replaced, so each region below can safely cast
                // animation to TextDataLinkType.
                animation = new TextDataLinkType();

                #region Analog Display
                // String inputs are skipped here because their caption and expression are built by
                // the String Input/Enable region below.
                if (((ScreenFT.Text)obj).caption.Contains("/*") && ((ScreenFT.Text)obj).caption.Contains("*/") && !obj.typeObject.Equals("StringInputEnable"))
                {
                    string[] sParameters = ((ScreenFT.Text)obj).caption.Split(new string[] { "/*", "*/" }, StringSplitOptions.RemoveEmptyEntries);
                    ((ScreenFT.Text)obj).caption = string.Empty;

                    // Pieces are handled in order. Literal text is appended and date/time tokens
                    // add placeholders. The first numeric or string placeholder ends the loop
                    // through the break below, so any pieces after it, including trailing literal
                    // text, are not added back to the caption.
                    for (int i = 0; i < sParameters.Length; i++)
                    {
                        // "N:" also matches inside "LN:" and "S:" inside "LS:", so this test
                        // accepts all four prefixes. The branches below must therefore test the
                        // "L" forms first.
                        if (sParameters[i].Contains("LN:") || sParameters[i].Contains("LS:") || sParameters[i].Contains("N:") || sParameters[i].Contains("S:"))
                        {
                            // Tokens are split on single spaces. Token 0 holds the prefix and the
                            // width, token 1 the tag or expression, and token 3 the decimal places
                            // after "DP:". Token 2 is not read.
                            string[] subParameters = sParameters[i].Split(' ');
                            // Removing "LN:" and "LS:" before "N:" and "S:" means "LN:5" becomes
                            // "5" and not "L5".
                            subParameters[0] = subParameters[0].Replace("LN:", "").Replace("LS:", "").Replace("N:", "").Replace("S:", "");                            
                            // With fewer than four tokens the empty catch lets the string
                            // placeholders continue. The numeric branches read index 3 again, and
                            // there the exception reaches the outer catch.
                            try { subParameters[3] = subParameters[3].Replace("DP:", ""); }
                            catch { }

                            // iTemp is declared outside the loop so that its final value shows
                            // whether any '#' was added.
                            int iTemp;
                            // The width becomes that many '#' characters, so "5" appends "#####".
                            // A non-numeric width throws to the outer catch.
                            for (iTemp = 0; iTemp < int.Parse(subParameters[0]); iTemp++)
                            {
                                ((ScreenFT.Text)obj).caption += "#";
                            }

                            // A width of zero or less adds no characters in the loop. In that case
                            // four placeholders are used and auto-size is switched on.
                            if (iTemp == 0)
                            {
                                ((ScreenFT.Text)obj).caption += "####";
                                ((TextDataLinkType)animation).AutoSizeSpecified = true;
                                ((TextDataLinkType)animation).AutoSize = true;
                            }

                            // The "L" tests come first, as the comment above requires. LN uses the
                            // tag text raw, and N runs it through ConvertExpression. With DP:2 and
                            // a converted tag T the result is Format("%.2f",T). LS becomes a
                            // quoted literal, and S the converted expression alone.
                            if (sParameters[i].Contains("LN:"))
                                ((TextDataLinkType)animation).TagExpression = "Format(\"%." + subParameters[3] + "f\"," + subParameters[1] + ")";
                            else if (sParameters[i].Contains("N:"))
                                ((TextDataLinkType)animation).TagExpression = "Format(\"%." + subParameters[3] + "f\"," + ConvertExpression(subParameters[1]) + ")";
                            else if (sParameters[i].Contains("LS:"))
                                ((TextDataLinkType)animation).TagExpression = "\"" + subParameters[1] + "\"";
                            else
                                ((TextDataLinkType)animation).TagExpression = ConvertExpression(subParameters[1]);
                            // Only the first value placeholder sets TagExpression. Leaving here is
                            // what drops the later pieces of the caption.
                            break;
                        }
                        else if (sParameters[i].Equals("SD") || sParameters[i].Equals("LD") || sParameters[i].Equals("SDT") || sParameters[i].Equals("LDT") || sParameters[i].Equals("T") || sParameters[i].Equals("TLD"))
                        {
                            ((TextDataLinkType)animation).TagExpression = "Date + \" \" + Time";
                            ((ScreenFT.Text)obj).caption += "####";
                            ((TextDataLinkType)animation).AutoSizeSpecified = true;
                            ((TextDataLinkType)animation).AutoSize = true;
                        }
                        else
                        {
                            ((ScreenFT.Text)obj).caption += sParameters[i];
                        }
                    }
                }
                #endregion

                #region String Input/Enable 
                // Connection 0 is read in its own try, so a missing one is logged and the settings
                // and placeholders after it are still applied.
                if (obj.typeObject.Equals("StringInputEnable"))
                {
                    // This try catches failures after connection 0, such as a missing
                    // stringInputEnable or a non-numeric character count. The settings already
                    // applied are kept.
                    try
                    {
                        // Only the first connection is used as the input tag, whatever its name.
                        try { ((TextDataLinkType)animation).TagExpression = ConvertExpression(((ScreenFT.Text)obj).connections.connection[0].expression); }
                        catch { FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Text Data Link", "Invalid attribute", obj.name); }
                        ((TextDataLinkType)animation).InputEnabledSpecified = true;
                        ((TextDataLinkType)animation).InputEnabled = true;
                        ((TextDataLinkType)animation).FormatSpecified = true;
                        ((TextDataLinkType)animation).Format = OutputFormatType.Auto;
                        ((TextDataLinkType)animation).AutoSizeSpecified = true;
                        ((TextDataLinkType)animation).AutoSize = false;

                        // The ": " separator is added only when the caption is non-empty plain
                        // text. A caption containing either marker is left unprocessed, because
                        // the analog region skipped this type, and the '#' characters are appended
                        // straight after it.
                        if (!((ScreenFT.Text)obj).caption.Contains("/*") && !((ScreenFT.Text)obj).caption.Contains("*/") && !((ScreenFT.Text)obj).caption.Equals(""))
                            ((ScreenFT.Text)obj).caption += ": ";

                        // The placeholder count equals numberOfInputCharacters. For example "8"
                        // gives "########". A non-numeric value throws and is logged by the
                        // catch below.
                        for (int i = 0; i < int.Parse(((ScreenFT.Text)obj).stringInputEnable.numberOfInputCharacters); i++)
                        {
                            ((ScreenFT.Text)obj).caption += "#";
                        }
                    }
                    catch { FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Text Data Link", "Invalid attribute", obj.name); }
                }
                #endregion

                #region Numeric Input/Enable 
                // For a numeric input whose caption contains placeholders, the analog display
                // region above has already run and possibly set TagExpression. A "Value"
                // connection here overwrites it.
                if (obj.typeObject.Equals("NumericInputEnable"))
                {
                    // Each connection is matched by name, and other names are ignored. The
                    // per-connection try keeps one bad expression from stopping the rest. A later
                    // connection with the same name overwrites an earlier one.
                    for(int i = 0; i < ((ScreenFT.Text)obj).connections.connection.Count; i++)
                    {
                        try
                        {
                            switch (((ScreenFT.Text)obj).connections.connection[i].name)
                            {
                                case "Value":
                                    ((TextDataLinkType)animation).TagExpression = ConvertExpression(((ScreenFT.Text)obj).connections.connection[i].expression); break;
                                case "Minimum":
                                    ((TextDataLinkType)animation).Min = ConvertExpression(((ScreenFT.Text)obj).connections.connection[i].expression); break;
                                case "Maximum":
                                    ((TextDataLinkType)animation).Max = ConvertExpression(((ScreenFT.Text)obj).connections.connection[i].expression); break;
                            }
                        }
                        catch
                        {

                        }
                    }                    

                    // Only the exact, case-sensitive string "false" replaces the connection-based
                    // Min/Max with the fixed minValue/maxValue. Any other value keeps what the
                    // connections supplied.
                    if (((ScreenFT.Text)obj).numericInputEnable.useVariableMinMax.Equals("false"))
                    {
                        ((TextDataLinkType)animation).Min = ((ScreenFT.Text)obj).numericInputEnable.minValue;
                        ((TextDataLinkType)animation).Max = ((ScreenFT.Text)obj).numericInputEnable.maxValue;
                    }

                    ((TextDataLinkType)animation).InputEnabledSpecified = true;
                    ((TextDataLinkType)animation).InputEnabled = true;
                    ((TextDataLinkType)animation).FormatSpecified = true;
                    ((TextDataLinkType)animation).Format = OutputFormatType.Auto;
                    ((TextDataLinkType)animation).AutoSizeSpecified = true;
                    ((TextDataLinkType)animation).AutoSize = false;
                    // Plain text gets a separator and five '#', as in "Level: #####". An empty
                    // caption, or one with markers, gets seven '#'.
                    if (!((ScreenFT.Text)obj).caption.Contains("/*") && !((ScreenFT.Text)obj).caption.Contains("*/") && !((ScreenFT.Text)obj).caption.Equals(""))
                        ((ScreenFT.Text)obj).caption += ": #####";
                    else
                        ((ScreenFT.Text)obj).caption += "#######";
                }
                #endregion

                #region Numeric Display
                // A numeric display is output only: input is disabled and the field width comes
                // from fieldLength.
                if (obj.typeObject.Equals("NumericDisplaySE"))
                {
                    // Connections are matched by name in the same way as for numeric input,
                    // including silent skipping on errors.
                    for (int i = 0; i < ((ScreenFT.Text)obj).connections.connection.Count; i++)
                    {
                        try
                        {
                            switch (((ScreenFT.Text)obj).connections.connection[i].name)
                            {
                                case "Value":
                                    ((TextDataLinkType)animation).TagExpression = ConvertExpression(((ScreenFT.Text)obj).connections.connection[i].expression); break;
                                case "Minimum":
                                    ((TextDataLinkType)animation).Min = ConvertExpression(((ScreenFT.Text)obj).connections.connection[i].expression); break;
                                case "Maximum":
                                    ((TextDataLinkType)animation).Max = ConvertExpression(((ScreenFT.Text)obj).connections.connection[i].expression); break;
                            }
                        }
                        catch
                        {

                        }
                    }

                    ((TextDataLinkType)animation).InputEnabledSpecified = true;
                    ((TextDataLinkType)animation).InputEnabled = false;
                    ((TextDataLinkType)animation).FormatSpecified = true;

                    // Format names are matched case-sensitively. Any other value, including null,
                    // falls to Auto.
                    switch (((ScreenFT.Text)obj).numericDisplaySE.format)
                    {
                        case "decimal":
                            ((TextDataLinkType)animation).Format = OutputFormatType.Decimal; break;
                        case "hexadecimal":
                            ((TextDataLinkType)animation).Format = OutputFormatType.Hexadecimal; break;
                        case "binary":
                            ((TextDataLinkType)animation).Format = OutputFormatType.Binary; break;
                        default:
                            ((TextDataLinkType)animation).Format = OutputFormatType.Auto;
                            break;
                    }

                    ((TextDataLinkType)animation).AutoSizeSpecified = true;
                    ((TextDataLinkType)animation).AutoSize = true;

                    // A non-numeric fieldLength throws here, after Format is already set, and is
                    // logged by the outer catch. The '#' characters are appended to the existing
                    // caption, so "6" adds six.
                    int iTemp = int.Parse(((ScreenFT.Text)obj).numericDisplaySE.fieldLength);
                    for (int i = 0; i < iTemp; i++)
                    {
                        ((ScreenFT.Text)obj).caption += "#";
                    }
                }
                #endregion
            }
            catch
            {
                // If obj itself is null, obj.name throws again inside this catch.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Text Data Link", "Invalid attribute", obj.name);
            }
        }

        /// <summary>
        /// Generate Animation Command Link
        /// </summary>
        public void GenerateScreenAnimationCommand(ref AnimationBase animation, ScreenFT.Base obj, FactoryTalkParser facTalkParser)
        {
            // Exceptions below, including bool.Parse on the audio strings, are logged once. The
            // new CommandType keeps the defaults and handlers set so far.
            try
            {
                FtGlobal.currentObjectGenerating = obj.name;
                // The ref argument is replaced. The defaults set next apply to every button type:
                // focus, release, no beep, no gestures and Security "0". The regions below
                // override only what they need, for example Beep.
                animation = new CommandType();

                ((CommandType)animation).EnableFocusSpecified = true;
                ((CommandType)animation).EnableFocus = true;
                ((CommandType)animation).ReleaseSpecified = true;
                ((CommandType)animation).Release = true;
                ((CommandType)animation).BeepSpecified = true;
                ((CommandType)animation).Beep = false;
                ((CommandType)animation).GestureEnableSpecified = true;
                ((CommandType)animation).GestureEnable = false;
                ((CommandType)animation).GestureInertiaSpecified = true;
                ((CommandType)animation).GestureInertia = false;

                ((CommandType)animation).Security = "0";

                #region Ramp Button
                // A ramp button becomes a single press script that steps a tag toward a limit.
                if (obj.typeObject.Equals("RampButton"))
                {
                    ((CommandType)animation).BeepSpecified = true;
                    // Only the exact string "true" enables the beep. "True" or any other value
                    // leaves it off, unlike the bool.Parse used for goto, close and return
                    // buttons.
                    if (((ScreenFT.RampButton)obj).audio.Equals("true"))
                    {
                        ((CommandType)animation).Beep = true;
                    }
                    else
                    {
                        ((CommandType)animation).Beep = false;
                    }

                    // Each default is a pair of double quotes, an empty string literal in the
                    // generated script, so a missing Ramp or Limit connection still yields script
                    // text.
                    string sValueTag = "\"\"", sRampTag = "\"\"", sLimitTag = "\"\"";

                    // Connections are matched by name, and errors are skipped so that one bad
                    // expression doesn't stop the others.
                    for (int i = 0; i < ((ScreenFT.RampButton)obj).connections.connection.Count; i++)
                    {
                        try
                        {
                            switch (((ScreenFT.RampButton)obj).connections.connection[i].name)
                            {
                                case "Value":
                                    // The value tag is converted where it is used below. The ramp
                                    // and limit expressions go through ConvertExpression here, so
                                    // the script holds VBScript for all three.
                                    sValueTag = ((ScreenFT.RampButton)obj).connections.connection[i].expression; break;
                                case "Ramp":
                                    // The ramp step is converted to VBScript here, while the value
                                    // tag is kept raw and converted at each use below.
                                    sRampTag = ConvertExpression(((ScreenFT.RampButton)obj).connections.connection[i].expression, true); break;
                                case "Limit":
                                    // The limit is converted to VBScript in the same way when a
                                    // variable limit is used.
                                    sLimitTag = ConvertExpression(((ScreenFT.RampButton)obj).connections.connection[i].expression, true); break;
                            }
                        }
                        catch
                        {

                        }
                    }

                    ((CommandType)animation).OnDown = new CommandEventType();
                    ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.VBScript;
                    // Only rampType "up" builds an increment guarded by "<". Any other value
                    // builds a decrement guarded by ">".
                    if (((ScreenFT.RampButton)obj).rampType.Equals("up"))
                    {
                        // The choice of fixed or variable limit and ramp gives four script shapes.
                        // With value tag V, limit 100 and ramp 5 the script is "If V < 100 Then /
                        // V = V + 5 / End If", with the parts on separate lines. The test runs
                        // before the step, so a value of 98 becomes 103.
                        if (((ScreenFT.RampButton)obj).useVariableLimit.Equals("false"))
                        {
                            // A fixed ramp uses rampValue as written. A variable ramp uses
                            // sRampTag.
                            if (((ScreenFT.RampButton)obj).useVariableRamp.Equals("false"))
                                ((CommandType)animation).OnDown.Item = "If " + ConvertExpression(sValueTag, true) + " < " + ((ScreenFT.RampButton)obj).limitValue + " Then\n     " + ConvertExpression(sValueTag, true) + " = " + ConvertExpression(sValueTag, true) + " + " + ((ScreenFT.RampButton)obj).rampValue + "\nEnd If";
                            else
                                ((CommandType)animation).OnDown.Item = "If " + ConvertExpression(sValueTag, true) + " < " + ((ScreenFT.RampButton)obj).limitValue + " Then\n     " + ConvertExpression(sValueTag, true) + " = " + ConvertExpression(sValueTag, true) + " + " + sRampTag + "\nEnd If";
                        }
                        else
                        {
                            // A variable limit compares against sLimitTag, which is still an empty
                            // literal if no Limit connection was found.
                            if (((ScreenFT.RampButton)obj).useVariableRamp.Equals("false"))
                                ((CommandType)animation).OnDown.Item = "If " + ConvertExpression(sValueTag, true) + " < " + sLimitTag + " Then\n     " + ConvertExpression(sValueTag, true) + " = " + ConvertExpression(sValueTag, true) + " + " + ((ScreenFT.RampButton)obj).rampValue + "\nEnd If";
                            else
                                ((CommandType)animation).OnDown.Item = "If " + ConvertExpression(sValueTag, true) + " < " + sLimitTag + " Then\n     " + ConvertExpression(sValueTag, true) + " = " + ConvertExpression(sValueTag, true) + " + " + sRampTag + "\nEnd If";
                        }
                    }
                    else
                    {
                        // For the down direction, with limit 0 and ramp 5: "If V > 0 Then / V = V
                        // - 5 / End If".
                        if (((ScreenFT.RampButton)obj).useVariableLimit.Equals("false"))
                        {
                            // The same fixed/variable ramp choice applies as in the up branch.
                            if (((ScreenFT.RampButton)obj).useVariableRamp.Equals("false"))
                                ((CommandType)animation).OnDown.Item = "If " + ConvertExpression(sValueTag, true) + " > " + ((ScreenFT.RampButton)obj).limitValue + " Then\n     " + ConvertExpression(sValueTag, true) + " = " + ConvertExpression(sValueTag, true) + " - " + ((ScreenFT.RampButton)obj).rampValue + "\nEnd If";
                            else
                                ((CommandType)animation).OnDown.Item = "If " + ConvertExpression(sValueTag, true) + " > " + ((ScreenFT.RampButton)obj).limitValue + " Then\n     " + ConvertExpression(sValueTag, true) + " = " + ConvertExpression(sValueTag, true) + " - " + sRampTag + "\nEnd If";
                        }
                        else
                        {
                            // A variable limit with a fixed or variable ramp, mirroring the up
                            // branch.
                            if (((ScreenFT.RampButton)obj).useVariableRamp.Equals("false"))
                                ((CommandType)animation).OnDown.Item = "If " + ConvertExpression(sValueTag, true) + " > " + sLimitTag + " Then\n     " + ConvertExpression(sValueTag, true) + " = " + ConvertExpression(sValueTag, true) + " - " + ((ScreenFT.RampButton)obj).rampValue + "\nEnd If";
                            else
                                ((CommandType)animation).OnDown.Item = "If " + ConvertExpression(sValueTag, true) + " > " + sLimitTag + " Then\n     " + ConvertExpression(sValueTag, true) + " = " + ConvertExpression(sValueTag, true) + " - " + sRampTag + "\nEnd If";
                        }
                    }
                }
                #endregion

                #region Momentary Button
                // A momentary button gets separate press and release scripts that write 1 or 0 to
                // the first connection's tag.
                if (obj.typeObject.Equals("MomentaryButton"))
                {
                    ((CommandType)animation).OnDown = new CommandEventType();
                    ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.VBScript;
                    ((CommandType)animation).OnUp = new CommandEventType();
                    ((CommandType)animation).OnUp.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animation).OnUp.ItemElementName = ItemChoiceType.VBScript;

                    // For buttonAction "value", both handlers are created but get no script.
                    if (((ScreenFT.MomentaryButton)obj).buttonAction != "value")
                    {
                        try
                        {
                            // Every action other than "normallyOpen" is written as normally
                            // closed. The release handler waits holdTime before restoring the tag.
                            // A missing connection 0 is logged, and both handlers stay empty.
                            if (((ScreenFT.MomentaryButton)obj).buttonAction == "normallyOpen")
                            {
                                ((CommandType)animation).OnDown.Item = ConvertExpression(((ScreenFT.MomentaryButton)obj).connections.connection[0].expression, true) + " = 1";
                                ((CommandType)animation).OnUp.Item = "$Wait(" + ((ScreenFT.MomentaryButton)obj).holdTime + ")\n" + ConvertExpression(((ScreenFT.MomentaryButton)obj).connections.connection[0].expression, true) + " = 0";
                            }
                            else// normallyClosed
                            {
                                ((CommandType)animation).OnDown.Item = ConvertExpression(((ScreenFT.MomentaryButton)obj).connections.connection[0].expression, true) + " = 0";
                                ((CommandType)animation).OnUp.Item = "$Wait(" + ((ScreenFT.MomentaryButton)obj).holdTime + ")\n" + ConvertExpression(((ScreenFT.MomentaryButton)obj).connections.connection[0].expression, true) + " = 1";
                            }
                        }
                        catch
                        {
                            // This is reached when connection 0 is missing or cannot be converted.
                            // The handlers created above remain without Items.
                            FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Command", "Invalid attribute", obj.name);
                        }
                    }
                }
                #endregion

                #region Maintained Button
                // These three button types get only an empty VBScript press handler. No Item is
                // set here.
                if (obj.typeObject.Equals("MaintainedButton") || obj.typeObject.Equals("MultistateButton") || obj.typeObject.Equals("LatchedButton"))
                {
                    ((CommandType)animation).OnDown = new CommandEventType();
                    ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.VBScript;
                }
                #endregion

                #region Button
                // A plain button uses either a built-in tag action or, when there is no action,
                // three command scripts.
                if (obj.typeObject.Equals("Button"))
                {
                    ((CommandType)animation).OnDown = new CommandEventType();
                    ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;

                    // With action null the command object is read instead, so these two fields are
                    // used as alternatives.
                    if (((ScreenFT.Button)obj).action != null)
                    {
                        // An unknown action type leaves OnDown as BuiltInScript with no Item.
                        switch (((ScreenFT.Button)obj).action.type)
                        {
                            // setToOne, setToZero and toggle each map to one built-in tag command
                            // applied to the converted tag.
                            case "setToOne":
                                ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.SetTag;
                                ((CommandType)animation).OnDown.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag);
                                break;
                            case "setToZero":
                                ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.ResetTag;
                                ((CommandType)animation).OnDown.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag);
                                break;
                            case "toggle":
                                ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.ToggleTag;
                                ((CommandType)animation).OnDown.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag);
                                break;
                            // Press writes 0 and release writes 1, each as a one-line VBScript
                            // assignment.
                            case "setToZeroOnPressOneOnRelease":
                                ((CommandType)animation).OnUp = new CommandEventType();
                                ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.VBScript;
                                ((CommandType)animation).OnUp.ItemElementName = ItemChoiceType.VBScript;
                                ((CommandType)animation).OnUp.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag) + " = 1";
                                ((CommandType)animation).OnDown.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag) + " = 0";
                                break;
                            // The reverse of the case above: press writes 1 and release writes 0.
                            case "setToOneOnPressZeroOnRelease":
                                ((CommandType)animation).OnUp = new CommandEventType();
                                ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.VBScript;
                                ((CommandType)animation).OnUp.ItemElementName = ItemChoiceType.VBScript;
                                ((CommandType)animation).OnUp.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag) + " = 0";
                                ((CommandType)animation).OnDown.Item = ConvertCommand(((ScreenFT.Button)obj).action.tag) + " = 1";
                                break;
                        }
                    }
                    else
                    {
                        ((CommandType)animation).OnUp = new CommandEventType();
                        ((CommandType)animation).OnWhile = new CommandEventType();
                        ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.VBScript;
                        ((CommandType)animation).OnUp.ItemElementName = ItemChoiceType.VBScript;
                        ((CommandType)animation).OnWhile.ItemElementName = ItemChoiceType.VBScript;
                        ((CommandType)animation).OnUp.Item = ConvertCommand(((ScreenFT.Button)obj).command.releaseAction);
                        ((CommandType)animation).OnDown.Item = ConvertCommand(((ScreenFT.Button)obj).command.pressAction);
                        ((CommandType)animation).OnWhile.Item = ConvertCommand(((ScreenFT.Button)obj).command.repeatAction);
                    }
                    
                }
                #endregion

                #region Goto Button
                // A goto button opens a display, either through the built-in OpenScreen or through
                // a $Open script when parameters are supplied.
                if (obj.typeObject.Equals("GotoButton"))
                {
                    // isFile records whether a parameter file or list exists, which selects the
                    // script form further down.
                    bool isFile = false;

                    ((CommandType)animation).Beep = bool.Parse(((ScreenFT.GotoButton)obj).audio);
                    ((CommandType)animation).OnDown = new CommandEventType();
                    ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;

                    // A non-empty parameter file or list switches the press handler to VBScript.
                    // Otherwise the built-in OpenScreen command is used with just the display
                    // name.
                    if (((ScreenFT.GotoButton)obj).parameterFile != "" || ((ScreenFT.GotoButton)obj).parameterList != "")
                    {
                        isFile = true;
                        ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.VBScript;      
                    }
                    else
                    {
                        ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.OpenScreen;
                    }                        

                    // With a variable display, the name and the position expressions come from
                    // named connections instead of the display field.
                    if (((ScreenFT.GotoButton)obj).UseVariableDisplay.Equals("true"))
                    {
                        // These stay empty if the connection is absent. ConvertExpression returns
                        // an empty string unchanged.
                        string sDisplayName = string.Empty, sTop = string.Empty, sLeft = string.Empty;
                        for (int i = 0; i < ((ScreenFT.GotoButton)obj).connections.connection.Count; i++)
                        {
                            try
                            {
                                switch (((ScreenFT.GotoButton)obj).connections.connection[i].name)
                                {
                                    case "Display Name":
                                        sDisplayName = ((ScreenFT.GotoButton)obj).connections.connection[i].expression; break;
                                    case "Top Position":
                                        sTop = ((ScreenFT.GotoButton)obj).connections.connection[i].expression; break;
                                    case "Left Position":
                                        sLeft = ((ScreenFT.GotoButton)obj).connections.connection[i].expression; break;
                                }
                            }
                            catch
                            {

                            }
                        }

                        // Without parameters, the converted display-name expression is wrapped in
                        // braces as the OpenScreen item.
                        if (!isFile)
                        {
                            ((CommandType)animation).OnDown.Item = "{" + ConvertExpression(sDisplayName, true) + "}";
                        }
                        else
                        {
                            // parameterType "parameterFile" passes the file name as the last $Open
                            // argument. Any other value uses the numbered parameter list.
                            if (((ScreenFT.GotoButton)obj).parameterType.Equals("parameterFile"))
                                ((CommandType)animation).OnDown.Item = "$Open(\"" + ConvertExpression(sDisplayName, true) + "\",-1, -1, -1, -1, 1, 0,\"" + ((ScreenFT.GotoButton)obj).parameterFile + "\")";
                            else
                            {
                                // The list is numbered from 1 and quoted. "a,b" becomes "#1:a #2:b
                                // " with a trailing space, inside double quotes. The result is
                                // written back to obj.parameterList before it is used.
                                string[] parametros = ((ScreenFT.GotoButton)obj).parameterList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                ((ScreenFT.GotoButton)obj).parameterList = string.Empty;
                                for (int i = 0; i < parametros.Length; i++)
                                {
                                    ((ScreenFT.GotoButton)obj).parameterList += "#" + (i + 1) + ":" + parametros[i] + " ";
                                }
                                ((ScreenFT.GotoButton)obj).parameterList = "\"" + ((ScreenFT.GotoButton)obj).parameterList + "\"";

                                ((CommandType)animation).OnDown.Item = "$Open(\"" + ConvertExpression(sDisplayName, true) + "\",-1, -1, -1, -1, 1, 0," + ((ScreenFT.GotoButton)obj).parameterList + ")";
                            }
                        }
                    }
                    else
                    {
                        // The fixed display name is used as written, without expression
                        // conversion.
                        if (!isFile)
                        {
                            ((CommandType)animation).OnDown.Item = ((ScreenFT.GotoButton)obj).display;
                        }
                        else
                        {
                            // This mirrors the variable-display branch, with the literal display
                            // name in place of the converted expression.
                            if (((ScreenFT.GotoButton)obj).parameterType.Equals("parameterFile"))
                                ((CommandType)animation).OnDown.Item = "$Open(\"" + ((ScreenFT.GotoButton)obj).display + "\",-1, -1, -1, -1, 1, 0,\"" + ((ScreenFT.GotoButton)obj).parameterFile + "\")";
                            else
                            {
                                // This is the same numbering as in the branch above and also overwrites
                                // parameterList on the source object.
                                string[] parametros = ((ScreenFT.GotoButton)obj).parameterList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                ((ScreenFT.GotoButton)obj).parameterList = string.Empty;
                                for (int i = 0; i < parametros.Length; i++)
                                {
                                    ((ScreenFT.GotoButton)obj).parameterList += "#" + (i + 1) + ":" + parametros[i] + " ";
                                }
                                ((ScreenFT.GotoButton)obj).parameterList = "\"" + ((ScreenFT.GotoButton)obj).parameterList + "\"";

                                ((CommandType)animation).OnDown.Item = "$Open(\"" + ((ScreenFT.GotoButton)obj).display + "\",-1, -1, -1, -1, 1, 0,"+ ((ScreenFT.GotoButton)obj).parameterList + ")";
                            }                            
                        }
                    }
                }
                #endregion

                #region Close Button
                // A close button maps straight to the built-in CloseScreen command. A non-boolean
                // audio string throws to the outer catch.
                if (obj.typeObject.Equals("CloseButton"))
                {
                    ((CommandType)animation).Beep = bool.Parse(((ScreenFT.CloseButton)obj).audio);
                    ((CommandType)animation).OnDown = new CommandEventType();
                    ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.BuiltInScript;                    
                    ((CommandType)animation).OnDown.ItemElementName = ItemChoiceType.CloseScreen;
                }
                #endregion
                
                #region "Return To" Button
                // Return-to runs $OpenPrevious() on release. OnDown is left unset for this type.
                if (obj.typeObject.Equals("ReturnToButton"))
                {
                    ((CommandType)animation).Beep = bool.Parse(((ScreenFT.ReturnToButton)obj).audio);
                    ((CommandType)animation).OnUp = new CommandEventType();
                    ((CommandType)animation).OnUp.ItemElementName = ItemChoiceType.BuiltInScript;                    
                    ((CommandType)animation).OnUp.ItemElementName = ItemChoiceType.VBScript;
                    ((CommandType)animation).OnUp.Item = "$OpenPrevious()";
                }
                #endregion

                #region Print Button
                // The print button opens print setup on release, again only through OnUp.
                if (obj.typeObject.Equals("PrintButton"))
                {
                    ((CommandType)animation).OnUp = new CommandEventType();
                    ((CommandType)animation).OnUp.ItemElementName = ItemChoiceType.BuiltInScript;
                    ((CommandType)animation).OnUp.ItemElementName = ItemChoiceType.VBScript;
                    ((CommandType)animation).OnUp.Item = "$PrintSetup()";
                }
                #endregion

            }
            catch
            {
                // Logged under the command generator's label with the object's name.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Generate Animation Command", "Invalid attribute", obj.name);
            }
        }
        #endregion

        #region Common Methods
        /// <summary>
        /// Translate caption according FT language.
        /// </summary>
        public string AnalyzeCaption(string caption)
        {
            // On any failure the partly rebuilt caption is returned, because caption is reassigned
            // before the loop.
            try
            {
                // A caption without both markers is returned unchanged.
                if (caption.Contains("/*") && caption.Contains("*/"))
                {
                    // The caption is split into the same alternating pieces as in the text data
                    // link.
                    string[] sParameters = caption.Split(new string[] { "/*", "*/" }, StringSplitOptions.RemoveEmptyEntries);
                    caption = string.Empty;
                    for (int i = 0; i < sParameters.Length; i++)
                    {
                        // The same prefix matching as in the data link applies. The "L" forms must
                        // be tested first below.
                        if (sParameters[i].Contains("LN:") || sParameters[i].Contains("LS:") || sParameters[i].Contains("N:") || sParameters[i].Contains("S:"))
                        {
                            // Tokens are split on spaces with the same positions as in the data
                            // link.
                            string[] subParameters = sParameters[i].Split(' ');
                            subParameters[0] = subParameters[0].Replace("LN:", "").Replace("LS:", "").Replace("N:", "").Replace("S:", "");                            
                            // A missing fourth token is swallowed here but throws again in the
                            // numeric branches below.
                            try { subParameters[3] = subParameters[3].Replace("DP:", ""); }
                            catch { }

                            // LN and LS keep the raw tag text. N and S pass it through
                            // ConvertExpression, each wrapped in braces.
                            if (sParameters[i].Contains("LN:"))
                                caption += "{Format(\"%." + subParameters[3] + "f\"," + subParameters[1] + ")}";
                            else if (sParameters[i].Contains("N:"))
                                caption += "{Format(\"%." + subParameters[3] + "f\"," + ConvertExpression(subParameters[1]) + ")}";
                            else if (sParameters[i].Contains("LS:"))
                                caption += "{\"" + subParameters[1] + "\"}";
                            else
                                caption += "{" + ConvertExpression(subParameters[1]) + "}";

                        }
                        else if (sParameters[i].Equals("SD") || sParameters[i].Equals("LD") || sParameters[i].Equals("SDT") || sParameters[i].Equals("LDT") || sParameters[i].Equals("T") || sParameters[i].Equals("TLD"))
                        {
                            // All six date/time tokens map to the same date-plus-time clock
                            // expression.
                            caption += "{ClockGetDate(GetClock()) + \" \" + ClockGetTime(GetClock(),GetTimeZone())}";
                        }
                        else
                        {
                            caption += sParameters[i];
                        }
                    }
                }
            }
            catch
            {
                // The log entry records the text rebuilt so far, since caption has been partly
                // rewritten by then.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "AnalyzeCaption", "Error translating caption", caption);
            }
            // The result is either the original caption or the rebuilt one with inline
            // expressions.
            return caption;
        }

        /// <summary>
        /// Converts FT Expression in Expression compatible with WS and VBScript.
        /// </summary>
        public string ConvertExpression(string sExpression, bool isVbScript = false, bool isTagGenerator = false)
        {
            // Parser failures are logged and the input is returned unchanged by the fall-through
            // return at the end.
            try
            {
                // Null or empty input falls through to the end and is returned as given.
                if (!String.IsNullOrEmpty(sExpression))
                {
                    // In tag-generator mode, the prefix and an underscore are prepended without
                    // parsing. With prefix "P1", "Tank" becomes "P1_Tank". Only a null prefix
                    // leaves the name as it is.
                    if (isTagGenerator)
                    {
                        return (FtGlobal.prefix == null ? "" : FtGlobal.prefix + "_") + sExpression;
                    }

                    // These are passed to Parse, and parsing starts at position 0.
                    string sExpressionMod = string.Empty, sConverted = string.Empty;
                    int iPos = 0;

                    CFTExpParser parser = new CFTExpParser();
                    FTExprNode oExp = parser.Parse(sExpression, ref sExpressionMod, iPos);
                    // An expression the parser can't handle is returned as a marker string
                    // containing the original text, which callers insert into their output as is.
                    if (oExp == null)
                        return "//EXPRESSION_NOT_SUPPORTED: " + sExpression;

                    // The same parse tree is rendered either as VBScript or as an IWS expression,
                    // both with the prefix string "P1_" or "" as above.
                    if (isVbScript)
                    {
                        sConverted = parser.GetVBScriptExpression(oExp, FtGlobal.prefix == null ? "" : FtGlobal.prefix + "_");
                    }
                    else
                    {
                        sConverted = parser.GetIWSExpression(oExp, FtGlobal.prefix == null ? "" : FtGlobal.prefix + "_");
                    }

                    return sConverted;
                }
            }
            catch
            {
                // The log entry records the original expression, which the following return passes
                // back to the caller.
                FtGlobal.Log(FtGlobal.currentFileGenerating, "Convert Expression", "Error translating expression", sExpression);
            }
            return sExpression;
        }
        #endregion
    }
}
