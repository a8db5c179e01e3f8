/*
 * Maps numbered string requests to one exception factory: each GetStringN calls Hidden with the
 * same N, and Hidden is also the factory the named holders in HiddenNames.cs use with property
 * names. The class keeps no state, so calls need no order and any getter may be called at any
 * time. Because every member is internal, only this assembly reaches it. A caller gets a
 * NotSupportedException whose message carries the requested index or name, which is how a failure
 * can be traced back to the getter that raised it.
 */
using System;

namespace App.Strings
{
    /// <summary>
    /// Stands in for the obfuscator's string table. The program keeps its service addresses, request
    /// parameter names, log texts and resource keys encoded in a blob that is not in the repo, and no
    /// decoder is written here: every getter throws, which stops the job that needs the string.
    /// </summary>
    internal static class StringDecoder
    {
        /// <summary>
        /// The number in each method name always equals the argument passed to Hidden, so the index
        /// in the message identifies the getter called. These are parameterless methods, unlike the
        /// properties in HiddenNames.cs, so callers write GetString0() with parentheses.
        /// </summary>
        internal static string GetString0() => throw Hidden(0);
        internal static string GetString1() => throw Hidden(1);
        internal static string GetString2() => throw Hidden(2);
        internal static string GetString3() => throw Hidden(3);
        internal static string GetString4() => throw Hidden(4);
        internal static string GetString5() => throw Hidden(5);
        internal static string GetString6() => throw Hidden(6);
        internal static string GetString7() => throw Hidden(7);
        internal static string GetString8() => throw Hidden(8);
        internal static string GetString9() => throw Hidden(9);
        /// <summary>
        /// There is no GetString10: the numbering jumps from 9 to 11, so code calling a getter by
        /// number must use one that is declared; adding one follows the same one-line pattern.
        /// </summary>
        internal static string GetString11() => throw Hidden(11);
        internal static string GetString12() => throw Hidden(12);
        internal static string GetString13() => throw Hidden(13);
        internal static string GetString14() => throw Hidden(14);
        internal static string GetString15() => throw Hidden(15);
        internal static string GetString16() => throw Hidden(16);
        internal static string GetString17() => throw Hidden(17);
        internal static string GetString18() => throw Hidden(18);
        internal static string GetString19() => throw Hidden(19);
        internal static string GetString20() => throw Hidden(20);
        internal static string GetString21() => throw Hidden(21);
        internal static string GetString22() => throw Hidden(22);
        internal static string GetString23() => throw Hidden(23);
        internal static string GetString24() => throw Hidden(24);
        internal static string GetString25() => throw Hidden(25);
        internal static string GetString26() => throw Hidden(26);
        internal static string GetString27() => throw Hidden(27);
        internal static string GetString28() => throw Hidden(28);
        internal static string GetString29() => throw Hidden(29);
        internal static string GetString30() => throw Hidden(30);
        internal static string GetString31() => throw Hidden(31);
        internal static string GetString32() => throw Hidden(32);
        internal static string GetString33() => throw Hidden(33);
        internal static string GetString34() => throw Hidden(34);
        internal static string GetString35() => throw Hidden(35);
        internal static string GetString36() => throw Hidden(36);
        internal static string GetString37() => throw Hidden(37);
        internal static string GetString38() => throw Hidden(38);
        internal static string GetString39() => throw Hidden(39);
        internal static string GetString40() => throw Hidden(40);
        internal static string GetString41() => throw Hidden(41);
        internal static string GetString42() => throw Hidden(42);
        internal static string GetString43() => throw Hidden(43);
        internal static string GetString44() => throw Hidden(44);
        internal static string GetString45() => throw Hidden(45);
        internal static string GetString46() => throw Hidden(46);
        internal static string GetString47() => throw Hidden(47);
        internal static string GetString48() => throw Hidden(48);
        internal static string GetString49() => throw Hidden(49);
        internal static string GetString50() => throw Hidden(50);
        internal static string GetString51() => throw Hidden(51);
        internal static string GetString52() => throw Hidden(52);
        internal static string GetString53() => throw Hidden(53);
        internal static string GetString54() => throw Hidden(54);
        internal static string GetString55() => throw Hidden(55);
        internal static string GetString56() => throw Hidden(56);
        internal static string GetString57() => throw Hidden(57);
        internal static string GetString58() => throw Hidden(58);
        internal static string GetString59() => throw Hidden(59);
        internal static string GetString60() => throw Hidden(60);
        internal static string GetString61() => throw Hidden(61);
        internal static string GetString62() => throw Hidden(62);
        internal static string GetString63() => throw Hidden(63);
        internal static string GetString64() => throw Hidden(64);
        internal static string GetString65() => throw Hidden(65);
        internal static string GetString66() => throw Hidden(66);
        internal static string GetString67() => throw Hidden(67);
        internal static string GetString68() => throw Hidden(68);
        internal static string GetString69() => throw Hidden(69);
        internal static string GetString70() => throw Hidden(70);
        /// <summary>
        /// The run breaks before this line: no getters exist for 71 through 76.
        /// </summary>
        internal static string GetString77() => throw Hidden(77);
        internal static string GetString78() => throw Hidden(78);
        internal static string GetString79() => throw Hidden(79);
        internal static string GetString80() => throw Hidden(80);
        internal static string GetString81() => throw Hidden(81);
        internal static string GetString82() => throw Hidden(82);
        internal static string GetString83() => throw Hidden(83);
        /// <summary>
        /// Indexes 84 to 86 have no getter; 87 stands on its own.
        /// </summary>
        internal static string GetString87() => throw Hidden(87);
        /// <summary>
        /// Another gap precedes this getter: 88 to 90 are not declared, and the run resumes at 91
        /// through 129.
        /// </summary>
        internal static string GetString91() => throw Hidden(91);
        internal static string GetString92() => throw Hidden(92);
        internal static string GetString93() => throw Hidden(93);
        internal static string GetString94() => throw Hidden(94);
        internal static string GetString95() => throw Hidden(95);
        internal static string GetString96() => throw Hidden(96);
        internal static string GetString97() => throw Hidden(97);
        internal static string GetString98() => throw Hidden(98);
        internal static string GetString99() => throw Hidden(99);
        internal static string GetString100() => throw Hidden(100);
        internal static string GetString101() => throw Hidden(101);
        internal static string GetString102() => throw Hidden(102);
        internal static string GetString103() => throw Hidden(103);
        internal static string GetString104() => throw Hidden(104);
        internal static string GetString105() => throw Hidden(105);
        internal static string GetString106() => throw Hidden(106);
        internal static string GetString107() => throw Hidden(107);
        internal static string GetString108() => throw Hidden(108);
        internal static string GetString109() => throw Hidden(109);
        internal static string GetString110() => throw Hidden(110);
        internal static string GetString111() => throw Hidden(111);
        internal static string GetString112() => throw Hidden(112);
        internal static string GetString113() => throw Hidden(113);
        internal static string GetString114() => throw Hidden(114);
        internal static string GetString115() => throw Hidden(115);
        internal static string GetString116() => throw Hidden(116);
        internal static string GetString117() => throw Hidden(117);
        internal static string GetString118() => throw Hidden(118);
        internal static string GetString119() => throw Hidden(119);
        internal static string GetString120() => throw Hidden(120);
        internal static string GetString121() => throw Hidden(121);
        internal static string GetString122() => throw Hidden(122);
        internal static string GetString123() => throw Hidden(123);
        internal static string GetString124() => throw Hidden(124);
        internal static string GetString125() => throw Hidden(125);
        internal static string GetString126() => throw Hidden(126);
        internal static string GetString127() => throw Hidden(127);
        internal static string GetString128() => throw Hidden(128);
        internal static string GetString129() => throw Hidden(129);
        /// <summary>
        /// No getters exist for 130 to 135; from here the numbers are sparse: 136, then 138 and
        /// 139, then 143 to 147.
        /// </summary>
        internal static string GetString136() => throw Hidden(136);
        internal static string GetString138() => throw Hidden(138);
        internal static string GetString139() => throw Hidden(139);
        internal static string GetString143() => throw Hidden(143);
        internal static string GetString144() => throw Hidden(144);
        internal static string GetString145() => throw Hidden(145);
        internal static string GetString146() => throw Hidden(146);
        /// <summary>
        /// GetString147 is the highest index declared; nothing above it exists.
        /// </summary>
        internal static string GetString147() => throw Hidden(147);

        /// <summary>
        /// Takes object rather than int so both the numeric getters here and the nameof strings
        /// from the named holders share one factory. It returns the exception instead of throwing
        /// it, so each getter can write throw Hidden(n) as a throw expression, which satisfies the
        /// string return type of an expression-bodied member. It has no side effects; each call
        /// creates a fresh exception.
        /// </summary>
        internal static Exception Hidden(object name)
        {
            // The name is joined by string concatenation: Hidden(42) yields a message starting
            // Hidden string 42, Hidden(nameof(DefaultLang)) one starting Hidden string
            // DefaultLang, and a null name adds nothing, leaving two spaces in a row.
            return new NotSupportedException("Hidden string " + name + " is not in this build.");
        }
    }
}
