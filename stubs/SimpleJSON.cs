// Stand-in for SimpleJSON: ReplayController imports it and uses none of it.
namespace SimpleJSON
{
}
