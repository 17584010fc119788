/*
 * Defines no members beyond an empty public constructor.
 */
namespace IOCDayTwo
{
    using Castle.MicroKernel;

    public class UserNewComponent
    {
        public UserNewComponent() {  }
    }
}
