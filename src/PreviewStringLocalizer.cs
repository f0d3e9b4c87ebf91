/*
 * Supplies replacement texts for the DevExpress print preview by overriding
 * PreviewLocalizer.GetLocalizedString for a chosen set of PreviewStringId values, each written as
 * an integer cast rather than a member name. For each listed id the method returns either
 * string.Empty or whatever StringLookup.gk returns for one fixed integer argument. The text shown
 * is therefore decided by that call and not by this class. Any id without a case falls through to
 * the base localizer, so only the listed ids change. The class declares no fields, so the result
 * depends only on the id passed in and on what gk returns.
 */
using DevExpress.XtraPrinting.Localization;

/// <summary>
/// PrintPreview хэлний орчуулагч
/// </summary>
public sealed class PreviewStringLocalizer : PreviewLocalizer
{
    /// <summary>
    /// The constructor has an empty body beyond the implicit call to the PreviewLocalizer base
    /// constructor, so an instance carries no state of its own.
    /// </summary>
    public PreviewStringLocalizer() { }
    /// <summary>
    /// Maps one preview string id to its display text with a single switch on the id. There is no
    /// state or other input. Because the id is an enum value type it can never be null. An integer
    /// with no named PreviewStringId member still reaches the default branch rather than throwing.
    /// </summary>
    public override string GetLocalizedString(PreviewStringId id)
    {
        // The case labels are not in numeric order, and that order means nothing. C# matches
        // constant labels by value, and every case returns at once, so a new id can be added
        // anywhere in the list. Repeating an id that is already listed will not compile.
        switch (id)
        {
            // Each label is the enum's underlying integer, so that number is what must match the
            // wanted PreviewStringId member. For example, id 266 returns the result of
            // gk(-737751345) and never consults the base localizer.
            case (PreviewStringId)266:
                return StringLookup.gk(-737751345);
            case (PreviewStringId)267:
                return StringLookup.gk(-737751320);
            case (PreviewStringId)265:
                return StringLookup.gk(-737752823);
            case (PreviewStringId)4:
                return StringLookup.gk(-737770400);
            case (PreviewStringId)1:
                return StringLookup.gk(-737760733);
            case (PreviewStringId)3:
                return StringLookup.gk(-737752790);
            case (PreviewStringId)2:
                return StringLookup.gk(-737757322);
            // Id 264 returns string.Empty instead of deferring to the base, so the base text for
            // this id is replaced by an empty string. The same blanking is done for 288, 327, 110,
            // 63, 132, 133 and 134.
            case (PreviewStringId)264:
                return string.Empty;
            case (PreviewStringId)311:
                return StringLookup.gk(-737752783);
            case (PreviewStringId)307:
                return StringLookup.gk(-737752738);
            case (PreviewStringId)310:
                return StringLookup.gk(-737752697);
            case (PreviewStringId)308:
                return StringLookup.gk(-737752644);
            case (PreviewStringId)309:
                return StringLookup.gk(-737752611);
            case (PreviewStringId)317:
                return StringLookup.gk(-737753062);
            case (PreviewStringId)316:
                return StringLookup.gk(-737753027);
            // Ids 315 and 273 pass the same argument, -737752994, to gk, so they resolve to the
            // same text. Editing the argument in one of these cases does not change the other.
            case (PreviewStringId)315:
                return StringLookup.gk(-737752994);
            case (PreviewStringId)313:
                return StringLookup.gk(-737752975);
            case (PreviewStringId)312:
                return StringLookup.gk(-737752914);
            case (PreviewStringId)353:
                return StringLookup.gk(-737752909);
            case (PreviewStringId)275:
                return StringLookup.gk(-737752876);
            case (PreviewStringId)288:
                return string.Empty;
            case (PreviewStringId)287:
                return StringLookup.gk(-737752313);
            case (PreviewStringId)291:
                return StringLookup.gk(-737752278);
            case (PreviewStringId)290:
                return StringLookup.gk(-737752265);
            // Id 289 reuses the argument -737752914 that id 312 also uses, so both ids show one
            // shared text. Give 289 its own argument if the two texts need to differ.
            case (PreviewStringId)289:
                return StringLookup.gk(-737752914);
            case (PreviewStringId)281:
                return StringLookup.gk(-737752250);
            case (PreviewStringId)285:
                return StringLookup.gk(-737752215);
            case (PreviewStringId)286:
                return StringLookup.gk(-737752182);
            case (PreviewStringId)283:
                return StringLookup.gk(-737752173);
            case (PreviewStringId)282:
                return StringLookup.gk(-737752120);
            case (PreviewStringId)284:
                return StringLookup.gk(-737758678);
            case (PreviewStringId)278:
                return StringLookup.gk(-737752087);
            case (PreviewStringId)273:
                return StringLookup.gk(-737752994);
            case (PreviewStringId)327:
                return string.Empty;
            case (PreviewStringId)328:
                return StringLookup.gk(-737752566);
            case (PreviewStringId)325:
                return StringLookup.gk(-737752509);
            case (PreviewStringId)326:
                return StringLookup.gk(-737752454);
            case (PreviewStringId)333:
                return StringLookup.gk(-737752423);
            case (PreviewStringId)334:
                return StringLookup.gk(-737752358);
            case (PreviewStringId)375:
                return StringLookup.gk(-737753843);
            case (PreviewStringId)377:
                return StringLookup.gk(-737753849);
            case (PreviewStringId)376:
                return StringLookup.gk(-737753840);
            case (PreviewStringId)378:
                return StringLookup.gk(-737753821);
            case (PreviewStringId)371:
                return StringLookup.gk(-737753795);
            case (PreviewStringId)379:
                return StringLookup.gk(-737753801);
            case (PreviewStringId)374:
                return StringLookup.gk(-737753791);
            case (PreviewStringId)372:
                return StringLookup.gk(-737753766);
            case (PreviewStringId)370:
                return StringLookup.gk(-737753770);
            // Id 110 is another blank entry. Removing this case would not keep it blank; it would
            // restore the base localizer's text, because unmatched ids go to default.
            case (PreviewStringId)110:
                return string.Empty;
            case (PreviewStringId)163:
                return StringLookup.gk(-737753737);
            case (PreviewStringId)160:
                return StringLookup.gk(-737753684);
            case (PreviewStringId)164:
                return StringLookup.gk(-737753679);
            case (PreviewStringId)161:
                return StringLookup.gk(-737753642);
            case (PreviewStringId)165:
                return StringLookup.gk(-737753611);
            case (PreviewStringId)162:
                return StringLookup.gk(-737754066);
            case (PreviewStringId)249:
                return StringLookup.gk(-737754041);
            case (PreviewStringId)238:
                return StringLookup.gk(-737754012);
            case (PreviewStringId)63:
                return string.Empty;
            case (PreviewStringId)244:
                return StringLookup.gk(-737761112);
            case (PreviewStringId)242:
                return StringLookup.gk(-737753973);
            case (PreviewStringId)236:
                return StringLookup.gk(-737753964);
            case (PreviewStringId)61:
                return StringLookup.gk(-737753947);
            case (PreviewStringId)72:
                return StringLookup.gk(-737753920);
            case (PreviewStringId)65:
                return StringLookup.gk(-737753877);
            case (PreviewStringId)58:
                return StringLookup.gk(-737753872);
            case (PreviewStringId)239:
                return StringLookup.gk(-737753321);
            case (PreviewStringId)57:
                return StringLookup.gk(-737753266);
            case (PreviewStringId)240:
                return StringLookup.gk(-737753257);
            case (PreviewStringId)241:
                return StringLookup.gk(-737753224);
            case (PreviewStringId)70:
                return StringLookup.gk(-737753189);
            case (PreviewStringId)243:
                return StringLookup.gk(-737753184);
            case (PreviewStringId)60:
                return StringLookup.gk(-737753163);
            case (PreviewStringId)237:
                return StringLookup.gk(-737753122);
            case (PreviewStringId)247:
                return StringLookup.gk(-737753119);
            case (PreviewStringId)248:
                return StringLookup.gk(-737753578);
            case (PreviewStringId)246:
                return StringLookup.gk(-737753533);
            case (PreviewStringId)245:
                return StringLookup.gk(-737753464);
            case (PreviewStringId)250:
                return StringLookup.gk(-737753419);
            case (PreviewStringId)67:
                return StringLookup.gk(-737753380);
            case (PreviewStringId)251:
                return StringLookup.gk(-737753351);
            case (PreviewStringId)252:
                return StringLookup.gk(-737754844);
            case (PreviewStringId)254:
                return StringLookup.gk(-737754781);
            case (PreviewStringId)253:
                return StringLookup.gk(-737754740);
            case (PreviewStringId)128:
                return StringLookup.gk(-737754699);
            case (PreviewStringId)132:
                return string.Empty;
            case (PreviewStringId)114:
                return StringLookup.gk(-737754630);
            case (PreviewStringId)121:
                return StringLookup.gk(-737755117);
            case (PreviewStringId)113:
                return StringLookup.gk(-737755066);
            case (PreviewStringId)129:
                return StringLookup.gk(-737755035);
            case (PreviewStringId)124:
                return StringLookup.gk(-737754970);
            case (PreviewStringId)123:
                return StringLookup.gk(-737754923);
            case (PreviewStringId)126:
                return StringLookup.gk(-737754344);
            // Ids 133 and 134, together with 132 above, all return string.Empty. These three
            // neighbouring ids are blanked rather than translated.
            case (PreviewStringId)133:
                return string.Empty;
            case (PreviewStringId)134:
                return string.Empty;
            case (PreviewStringId)127:
                return StringLookup.gk(-737754315);
            case (PreviewStringId)117:
                return StringLookup.gk(-737754284);
            case (PreviewStringId)125:
                return StringLookup.gk(-737754227);
            // Ids 260, 257, 258 and 261 are the last overrides, but 259 between them has no case.
            // A request for id 259 therefore goes to the default branch and gets the base text.
            case (PreviewStringId)260:
                return StringLookup.gk(-737754182);
            case (PreviewStringId)257:
                return StringLookup.gk(-737754143);
            case (PreviewStringId)258:
                return StringLookup.gk(-737754622);
            case (PreviewStringId)261:
                return StringLookup.gk(-737754569);
            // Any id not matched above, such as 5, is answered by PreviewLocalizer's own
            // GetLocalizedString. This keeps the base text for every id this class does not list.
            // Deleting a case therefore restores the base text for that id rather than producing
            // an empty or missing string.
            default:
                return base.GetLocalizedString(id);
        }
    }
}
