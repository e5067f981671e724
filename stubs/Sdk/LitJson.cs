// Stand-in for LitJson's wrapper interface, which the game names in a delegate only.
namespace LitJson
{
    public interface IJsonWrapper { }
}
