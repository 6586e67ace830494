/*
 * Checks, with worked values, the helpers that screens and start paths share: the missing-message
 * placeholder, comma cutting, rounding modes, SQL whitespace and bracket handling, search
 * replacement, screen bounds, number filtering and the translation tool's source scan. Each test
 * calls the one AppUtilities instance that AppStartup.Ui gives.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AlneNix;
using Xunit;

namespace Suite.Tests.AlneNix
{
    // Rules of the message and text helpers that every screen and start path rests on.
    public class MessageAndTextRulesTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so this field is read from AppStartup.Ui
        /// again for each one.
        /// </summary>
        private readonly AppUtilities ui = AppStartup.Ui;

        [Fact]
        public void TransMsg_without_a_dictionary_row_gives_a_placeholder_made_from_the_id()
        {
            Assert.Equal("#987654", MessageTranslator.TransMsg(987654));
        }

        [Fact]
        public void CutStr_takes_up_to_the_comma_and_leaves_the_rest()
        {
            string args = " ab , cd,ef";
            // The piece before the comma comes back trimmed, while the rest keeps its leading
            // space.
            Assert.Equal("ab", ui.CutStr(ref args));
            Assert.Equal(" cd,ef", args);

            string last = "abc";
            // With no comma the whole string is returned and the argument is emptied.
            Assert.Equal("abc", ui.CutStr(ref last));
            Assert.Equal("", last);
        }

        [Fact]
        public void OrgF45_truncates_rounds_up_or_rounds_half_away_from_zero_by_mode()
        {
            // Mode -1 truncates (1.25 gives 1.2), mode 1 rounds up (1.21 gives 1.3), and mode 0
            // rounds half away from zero, so -1.25 gives -1.3.
            Assert.Equal(1.2m, ui.OrgF45(1.25m, 1, -1));
            Assert.Equal(1.3m, ui.OrgF45(1.21m, 1, 1));
            Assert.Equal(1.3m, ui.OrgF45(1.25m, 1, 0));
            Assert.Equal(-1.3m, ui.OrgF45(-1.25m, 1, 0));
        }

        [Fact]
        public void MakeNewWord_gives_the_name_back_as_it_came()
        {
            Assert.Equal("DataEntryForm", AppUtilities.MakeNewWord("DataEntryForm"));
        }

        [Fact]
        public void DelSQLSpc_turns_tabs_and_line_breaks_into_spaces_outside_quotes_only()
        {
            // The tab inside the quoted 'x\ty' stays, and the line break and the space after it
            // come out as one space.
            Assert.Equal("select a, b from t where c='x\ty'", ui.DelSQLSpc("select\ta,\r\n b from t where c='x\ty'"));
            // MakeJoinSQLStr's call: the head is trimmed (so its leading "Where" comes off), the tail kept.
            Assert.Equal("Where a=1 ", ui.DelSQLSpc("\r\nWhere a=1 ", true, false));
        }

        [Fact]
        public void KakkoChk_wraps_only_what_is_not_already_enclosed_as_a_whole()
        {
            Assert.Equal("(a+b)", ui.KakkoChk("a+b"));
            Assert.Equal("(a+b)", ui.KakkoChk("(a+b)"));
            // "(a)+(b)" opens and closes with brackets but is not one enclosed group, so it gets
            // an outer pair.
            Assert.Equal("((a)+(b))", ui.KakkoChk("(a)+(b)"));
        }

        [Fact]
        public void ReplaseSearchStr_with_replace_all_off_replaces_the_first_match_and_keeps_the_rest()
        {
            string condition = "KBN=1 and KBN2=2";
            // The KBN inside KBN2 also matches, so only the first match being replaced keeps it as
            // it is.
            ui.ReplaseSearchStr(ref condition, "KBN", "s.KBN", false);
            Assert.Equal("s.KBN=1 and KBN2=2", condition);
        }

        [Fact]
        public void SetControlBounds_brings_a_control_larger_than_the_screen_back_from_a_position_off_every_screen()
        {
            Control control = new Control { Size = new Size(3000, 3000) };
            // The control is 3000 by 3000 and asked to sit at 5000,5000.
            ui.SetControlBounds(control, "5000,5000");
            Assert.False(ui.OutOfScreen(control));
        }

        [Fact]
        public void NumOnly_keeps_digits_the_decimal_point_and_a_leading_sign()
        {
            Assert.Equal("-12.50", ui.NumOnly("-12.50"));
            // Hyphens inside a date are not a leading sign, so they are dropped.
            Assert.Equal("20240415", ui.NumOnly("2024-04-15"));
        }

        // The translation tool's source scan: a literal that ends in an escaped backslash closes at
        // its quote, so the literal after it is read on its own.
        [Fact]
        public void MakeList_ends_a_literal_at_the_quote_after_an_escaped_backslash()
        {
            string file = Path.GetTempFileName();
            // The file text holds "パス\\" (a literal that ends in an escaped backslash) followed by
            // a second literal.
            File.WriteAllText(file, "a = \"パス\\\\\"; b = \"名前\";\n");
            List<string> errors = new List<string>();
            string unpaired = "";
            List<string> records = TransConfig.MakeList(null, ref errors, file, true, ref unpaired);
            File.Delete(file);
            Assert.Equal(2, records.Count);
            // The record keeps the literal's text as written, escape included, before the
            // delimiter.
            Assert.StartsWith("パス\\\\" + TransConfig.Delimiter, records[0]);
            Assert.StartsWith("名前" + TransConfig.Delimiter, records[1]);
        }
    }
}
