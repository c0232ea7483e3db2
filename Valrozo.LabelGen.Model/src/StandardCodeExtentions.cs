/*
 * Turns a StandardCode into text shown to users; only ISO3864V1 and SEMIS10701V1 are mapped, and
 * any other value throws ArgumentException.
 */
using System;

namespace Valrozo.LabelGen.Model
{
    public static class StandardCodeExtentions
    {
        public static string ToReadableString(this StandardCode standardCode)
        {
            switch (standardCode)
            {
                case StandardCode.ISO3864V1:
                    return "ISO 3864";
                case StandardCode.SEMIS10701V1:
                    return "SEMI S1-0701";
                default:
                    throw new ArgumentException("unknown standard code");
            }
        }
    }
}
