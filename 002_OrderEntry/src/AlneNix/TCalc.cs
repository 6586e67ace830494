/*
 * Holds a Field string paired with an Enzansi string, both set through the constructor.
 */
namespace AlneNix
{
  public struct TCalc
  {
    public string Field;
    public string Enzansi;
    public TCalc(string _field, string _enzansi)
    {
      Field = _field;
      Enzansi = _enzansi;
    }
  }
}
