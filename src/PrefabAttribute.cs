/*
 * Class-level attribute, inherited by subclasses, that carries an optional name defaulting to
 * empty.
 */
using System;

[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public class PrefabAttribute : Attribute {
  private string _name;

  public PrefabAttribute() {
    _name = string.Empty;
  }

  public PrefabAttribute(string name) {
    _name = name;
  }

  public string Name {
    get { return _name; }
  }
}
