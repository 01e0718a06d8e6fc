/*
 * Declares an empty marker class with only a default constructor.
 */
namespace Elderel.Controller
{
    public class ControllerItemZIndexChanged   
    {
        public ControllerItemZIndexChanged() { }
    }
}
