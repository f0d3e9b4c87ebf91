/*
 * Replaces a set of DevExpress editor UI strings with Mongolian text for the mn-MN culture.
 * GetLocalizedString casts fixed integers to StringId and compares the requested id against each
 * one in turn. On the first match it returns the text for that id. Any id not listed falls through
 * to the base Localizer, so the library's own text still shows for everything not overridden here.
 */
using DevExpress.XtraEditors.Controls;

internal sealed class StringLocalizer : DevExpress.XtraEditors.Controls.Localizer
{
    public StringLocalizer()
    {
    }

    public override string GetLocalizedString(StringId id)
    {
        // No id appears twice in this chain, so the order of the checks never changes a result.
        // Each check is a plain equality test on the enum value, so ids are matched by number, not
        // by name.
        if (id == (StringId)84)
            return "Болих";
        if (id == (StringId)100)
            return "Засах/унэлэх";
        if (id == (StringId)85)
            return "Үгүй болих";
        if (id == (StringId)89)
            return "Хайх утга";
        if (id == (StringId)86)
            return "Та энэ бичлэг устгах гэж байгаадаа итгэлтэй байна уу?";
        // Some different ids return the same text: 101 and 87 here, 260 and 144 further down, and
        // 64 and 66 at the end.
        if (id == (StringId)101)
            return "Сонгох";
        if (id == (StringId)87)
            return "Сонгох";
        if (id == (StringId)88)
            return "Талбарууд";
        if (id == (StringId)102)
            return "Баганын нэрээр бүлэглэх бол энэ хэсэгт дарж татаж оруулна уу.";
        if (id == (StringId)103)
            return "Тийм";
        if (id == (StringId)90)
            return "Өөрчилсөн утгыг Хадгалах • Хүснэгтерүү орох: Enter буюу Up, Down товч ашиглана уу.";
        if (id == (StringId)91)
            return "Хадгалалгүй гарч ирэх";
        // The {0} and {1} placeholders are kept for whoever formats the text. For example,
        // formatted with 3 and 10 it reads "Бичлэг 3/10".
        if (id == (StringId)92)
            return "Бичлэг {0}/{1}";
        if (id == (StringId)93)
            return "Шүүлтүүр:";
        if (id == (StringId)94)
            return "Шинэ бичлэг";
        if (id == (StringId)97)
            return "Бичлэг устгах";
        if (id == (StringId)98)
            return "Маягтаар засах";
        if (id == (StringId)99)
            return "Шүүлт хийх";
        // Ids 104, 96 and 95 map to short labels made of letters, with arrow characters for 96 and
        // 95.
        if (id == (StringId)104)
            return "А";
        if (id == (StringId)96)
            return "А➩Я";
        if (id == (StringId)95)
            return "Я➩А";
        if (id == (StringId)137)
            return "Эрэмбэл.болих";
        if (id == (StringId)186)
            return "Багануудын өргөнийг аутомат болгох";
        if (id == (StringId)260)
            return "Энэ баганын өргөнийг аутомат болгох";
        if (id == (StringId)258)
            return "Багыг хувилар хийх";
        if (id == (StringId)259)
            return "Багыг нуух";
        if (id == (StringId)121)
            return "Хүснэгтийн талбар таталт болгох";
        if (id == (StringId)122)
            return "Оруулах болон нуух талбар сонгох";
        if (id == (StringId)144)
            return "Энэ баганын өргөнийг аутомат болгох";
        if (id == (StringId)145)
            return "Болих";
        if (id == (StringId)146)
            return "Бүлэглэх талбар таталт хийх";
        if (id == (StringId)124)
            return "Бүлэглэх талбар таталт болгох";
        if (id == (StringId)80)
            return "Шүүлтүүр";
        if (id == (StringId)83)
            return "Файл нээх";
        if (id == (StringId)76)
            return "Файл хадгалах";
        if (id == (StringId)71)
            return "Шүүлт устгах";
        if (id == (StringId)39)
            return "Таталт";
        if (id == (StringId)68)
            return "Энд утга таталт хийж шүүлт хийнэ";
        if (id == (StringId)65)
            return "Эхний бичлэг руу очих (Ctrl+Home)";
        if (id == (StringId)70)
            return "Өмнөх бичлэг рүү очих (Up, PageUp, Ctrl+PageUp)";
        if (id == (StringId)67)
            return "Дараах бичлэг рүү очих (Down, PageDown, Ctrl+PageDown)";
        if (id == (StringId)64)
            return "Сүүлийн бичлэг руу очих (Ctrl+End)";
        if (id == (StringId)69)
            return "Сонгох (Crtl+Enter)";
        if (id == (StringId)66)
            return "Сүүлийн бичлэг руу очих (Ctrl+End)";

        // Every id not matched above, including any value not listed, gets the default text from
        // the base Localizer.
        return base.GetLocalizedString(id);
    }
    
}
