using System;

namespace FTConverter
{
    /// <summary>
    /// One node of a parsed FactoryTalk expression.
    /// </summary>
    public class FTExprNode
    {
    }

    /// <summary>
    /// Parses FactoryTalk expressions and writes them back in IWS and VBScript form.
    /// </summary>
    public class CFTExpParser
    {
        /// <summary>
        /// Parses the expression from iPos.
        /// </summary>
        public FTExprNode Parse(string sExpression, ref string sExpressionMod, int iPos)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes the tree in IWS form.
        /// </summary>
        public string GetIWSExpression(FTExprNode node, string prefix)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes the tree in VBScript form.
        /// </summary>
        public string GetVBScriptExpression(FTExprNode node, string prefix)
        {
            throw new NotImplementedException();
        }
    }
}
