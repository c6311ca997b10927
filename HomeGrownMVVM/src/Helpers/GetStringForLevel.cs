/*
 * Declares a generic callback that turns one item into a string.
 */
using HomeGrownMVVM.Model;

namespace HomeGrownMVVM.Helpers {
  public delegate string GetStringForLevel<T>(T item);
}
