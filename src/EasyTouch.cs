// The touch library is not part of this project; the scripts only name its namespace.
namespace HedgehogTeam.EasyTouch
{
}
