/*
 * Plain data holder pairing an integer Id with a Name.
 */
namespace TeltaTia
{
  public class PerfMonCounterItem
  {
    public int Id { get; set; }
    public string Name { get; set; }
  }
}
