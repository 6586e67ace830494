/*
 * Derives from SharedServices and adds nothing; its constructor body is empty.
 */
namespace OrderEntry {
  public class ApplicationDefaults : SharedServices {
    public ApplicationDefaults() {
    }
  }
}
