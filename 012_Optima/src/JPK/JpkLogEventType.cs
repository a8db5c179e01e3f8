/*
 * Numeric codes 1 to 4 for the kinds of JPK log events.
 */
namespace JPK
{


    public class JpkLogEventType
    {
        public static int Group = 1;
        public static int Info = 2;
        public static int Warning = 3;
        public static int Error = 4;

    }

}
