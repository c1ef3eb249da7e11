/*
 * Subclasses supply a step's title, name and id via abstract methods.
 */
namespace Telbetor.SF.Specialized
{
   public  abstract class SessionStepNamesDecoder
    {
       public abstract string GetStepTitle();

       public abstract string GetStepName();

       public abstract uint GetStepId();
    }
}
