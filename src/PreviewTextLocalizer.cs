/*
 * Supplies replacement text for print-preview strings by overriding the DevExpress
 * PreviewLocalizer lookup. GetLocalizedString maps selected PreviewStringId values, written as raw
 * integers, to one of two results: what StringTable.sj returns for a fixed integer literal, or an
 * empty string. Every other id is passed on to the base localizer. The class holds no fields, so
 * each call's result depends only on its id argument and on what StringTable.sj returns.
 */
using DevExpress.XtraPrinting.Localization;

/// <summary>
/// Sealed, so no subclass can override the lookup further. All customization lives in the single
/// GetLocalizedString override below.
/// </summary>
public sealed class PreviewTextLocalizer : DevExpress.XtraPrinting.Localization.PreviewLocalizer {
    /// <summary>
    /// The constructor adds no work beyond base construction, and instances carry no per-object
    /// state to set up.
    /// </summary>
    public PreviewTextLocalizer() { }

    /// <summary>
    /// The result comes from one switch where every matched case returns at once, so nothing falls
    /// through to a later case. C# rejects duplicate case labels, so each listed id reaches exactly
    /// one branch and the order of the cases does not change any result.
    /// </summary>
    public override string GetLocalizedString(PreviewStringId id)
    {
        // Each label casts an integer to PreviewStringId. C# allows any int to be cast to an enum
        // type, so these labels compile whether or not the enum declares a named member with that
        // value.
        switch (id)
        {
            // Worked example: a call with id 266 matches here and returns
            // StringTable.sj(137682873). Each argument is a literal passed straight through, and
            // this method neither derives nor checks it.
            case (PreviewStringId)266:
                return StringTable.sj(137682873);
            case (PreviewStringId)267:
                return StringTable.sj(137682846);
            case (PreviewStringId)265:
                return StringTable.sj(137682943);
            case (PreviewStringId)4:
                return StringTable.sj(137662704);
            case (PreviewStringId)1:
                return StringTable.sj(137670853);
            case (PreviewStringId)3:
                return StringTable.sj(137682908);
            case (PreviewStringId)2:
                return StringTable.sj(137667952);
            // Id 264 returns string.Empty directly instead of falling back to the base class, so
            // callers get an empty string rather than the base wording. Ids 288, 327, 110, 63,
            // 132, 133 and 134 behave the same way.
            case (PreviewStringId)264:
                return string.Empty;
            case (PreviewStringId)311:
                return StringTable.sj(137682743);
            case (PreviewStringId)307:
                return StringTable.sj(137682728);
            case (PreviewStringId)310:
                return StringTable.sj(137682785);
            case (PreviewStringId)308:
                return StringTable.sj(137682762);
            case (PreviewStringId)309:
                return StringTable.sj(137682603);
            case (PreviewStringId)317:
                return StringTable.sj(137682668);
            case (PreviewStringId)316:
                return StringTable.sj(137682635);
            case (PreviewStringId)315:
                return StringTable.sj(137682472);
            case (PreviewStringId)313:
                return StringTable.sj(137682551);
            // Id 312 passes 137682520, the same argument used for id 289 further down. Editing
            // either literal separates the two lookups.
            case (PreviewStringId)312:
                return StringTable.sj(137682520);
            case (PreviewStringId)353:
                return StringTable.sj(137679285);
            case (PreviewStringId)275:
                return StringTable.sj(137679250);
            case (PreviewStringId)288:
                return string.Empty;
            case (PreviewStringId)287:
                return StringTable.sj(137679329);
            case (PreviewStringId)291:
                return StringTable.sj(137679324);
            case (PreviewStringId)290:
                return StringTable.sj(137679153);
            // This argument repeats the one passed for id 312. Any change meant to affect both ids
            // must touch both cases.
            case (PreviewStringId)289:
                return StringTable.sj(137682520);
            case (PreviewStringId)281:
                return StringTable.sj(137679136);
            case (PreviewStringId)285:
                return StringTable.sj(137679135);
            case (PreviewStringId)286:
                return StringTable.sj(137679228);
            case (PreviewStringId)283:
                return StringTable.sj(137679189);
            case (PreviewStringId)282:
                return StringTable.sj(137679038);
            case (PreviewStringId)284:
                return StringTable.sj(137681116);
            case (PreviewStringId)278:
                return StringTable.sj(137679007);
            // Id 273 passes 137682472, the same argument used for id 315 above. The two ids share
            // one lookup input.
            case (PreviewStringId)273:
                return StringTable.sj(137682472);
            case (PreviewStringId)327:
                return string.Empty;
            case (PreviewStringId)328:
                return StringTable.sj(137679100);
            case (PreviewStringId)325:
                return StringTable.sj(137678885);
            case (PreviewStringId)326:
                return StringTable.sj(137678860);
            case (PreviewStringId)333:
                return StringTable.sj(137678959);
            case (PreviewStringId)334:
                return StringTable.sj(137679788);
            case (PreviewStringId)375:
                return StringTable.sj(137679867);
            case (PreviewStringId)377:
                return StringTable.sj(137679841);
            case (PreviewStringId)376:
                return StringTable.sj(137679830);
            case (PreviewStringId)378:
                return StringTable.sj(137679813);
            case (PreviewStringId)371:
                return StringTable.sj(137679819);
            case (PreviewStringId)379:
                return StringTable.sj(137679665);
            case (PreviewStringId)374:
                return StringTable.sj(137679655);
            case (PreviewStringId)372:
                return StringTable.sj(137679660);
            case (PreviewStringId)370:
                return StringTable.sj(137679632);
            // Id 110 is one of the explicitly blanked ids. Removing this case would send it to the
            // base localizer and change what callers receive from an empty string to the base
            // text.
            case (PreviewStringId)110:
                return string.Empty;
            case (PreviewStringId)163:
                return StringTable.sj(137679729);
            case (PreviewStringId)160:
                return StringTable.sj(137679706);
            case (PreviewStringId)164:
                return StringTable.sj(137679543);
            case (PreviewStringId)161:
                return StringTable.sj(137679504);
            case (PreviewStringId)165:
                return StringTable.sj(137679603);
            case (PreviewStringId)162:
                return StringTable.sj(137679576);
            case (PreviewStringId)249:
                return StringTable.sj(137679393);
            case (PreviewStringId)238:
                return StringTable.sj(137679362);
            case (PreviewStringId)63:
                return string.Empty;
            case (PreviewStringId)244:
                return StringTable.sj(137671066);
            case (PreviewStringId)242:
                return StringTable.sj(137679485);
            case (PreviewStringId)236:
                return StringTable.sj(137679442);
            case (PreviewStringId)61:
                return StringTable.sj(137679427);
            case (PreviewStringId)72:
                return StringTable.sj(137680294);
            case (PreviewStringId)65:
                return StringTable.sj(137680285);
            case (PreviewStringId)58:
                return StringTable.sj(137680374);
            case (PreviewStringId)239:
                return StringTable.sj(137680337);
            case (PreviewStringId)57:
                return StringTable.sj(137680184);
            case (PreviewStringId)240:
                return StringTable.sj(137680145);
            case (PreviewStringId)241:
                return StringTable.sj(137680142);
            case (PreviewStringId)70:
                return StringTable.sj(137680237);
            case (PreviewStringId)243:
                return StringTable.sj(137680198);
            case (PreviewStringId)60:
                return StringTable.sj(137680051);
            case (PreviewStringId)237:
                return StringTable.sj(137680040);
            case (PreviewStringId)247:
                return StringTable.sj(137680007);
            case (PreviewStringId)248:
                return StringTable.sj(137680080);
            case (PreviewStringId)246:
                return StringTable.sj(137679909);
            case (PreviewStringId)245:
                return StringTable.sj(137679998);
            case (PreviewStringId)250:
                return StringTable.sj(137680819);
            case (PreviewStringId)67:
                return StringTable.sj(137680810);
            case (PreviewStringId)251:
                return StringTable.sj(137680783);
            case (PreviewStringId)252:
                return StringTable.sj(137680834);
            case (PreviewStringId)254:
                return StringTable.sj(137680645);
            case (PreviewStringId)253:
                return StringTable.sj(137680762);
            case (PreviewStringId)128:
                return StringTable.sj(137680563);
            case (PreviewStringId)132:
                return string.Empty;
            case (PreviewStringId)114:
                return StringTable.sj(137680524);
            case (PreviewStringId)121:
                return StringTable.sj(137680597);
            case (PreviewStringId)113:
                return StringTable.sj(137680416);
            case (PreviewStringId)129:
                return StringTable.sj(137680387);
            case (PreviewStringId)124:
                return StringTable.sj(137680448);
            case (PreviewStringId)123:
                return StringTable.sj(137677203);
            case (PreviewStringId)126:
                return StringTable.sj(137677294);
            // Ids 133 and 134 sit under separate labels, yet each returns string.Empty. Their
            // results are identical, like id 132 above.
            case (PreviewStringId)133:
                return string.Empty;
            case (PreviewStringId)134:
                return string.Empty;
            case (PreviewStringId)127:
                return StringTable.sj(137677107);
            case (PreviewStringId)117:
                return StringTable.sj(137677074);
            case (PreviewStringId)125:
                return StringTable.sj(137677179);
            case (PreviewStringId)260:
                return StringTable.sj(137677132);
            case (PreviewStringId)257:
                return StringTable.sj(137676935);
            case (PreviewStringId)258:
                return StringTable.sj(137677028);
            // Id 261 is the last explicit mapping. After the switch, control reaches the base call
            // only when no label matched, because every case returns.
            case (PreviewStringId)261:
                return StringTable.sj(137676849);
        }
        // Any id without a case ends here and gets the base localizer's string unchanged. For
        // example, ids 0 and 5 have no label, while ids 1 through 4 do, so 0 and 5 receive the
        // base result.
        return base.GetLocalizedString(id);
    }
}
