using System;

namespace IntrusionUserAddin.Annotations {

/// <summary>
/// Names the field or property that provides the value.
/// </summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
public sealed class ValueProviderAttribute : Attribute
{
  /// <param name="name">The name of the field or property that contains the value being injected or passed.</param>
  public ValueProviderAttribute([NotNull] string name) {
    // Holds the name of the field or property that provides the value. It is set only here, since
    // the setter is private.
    this.Name = name;
  }


  /// <summary>
  /// The name of the field or property that contains the value being injected or passed.
  /// </summary>
  [NotNull]
  public string Name { get; private set; }
}




/// <summary>
/// Describes dependency between method input and output.
/// </summary>
///
/// <syntax>
/// <p>Function Definition Table syntax:</p>
/// <list>
///   <item>FDT      ::= FDTRow [;FDTRow]*</item>
///   <item>FDTRow   ::= Input =&gt; Output | Output &lt;= Input</item>
///   <item>Input    ::= ParameterName: Value [, Input]*</item>
///   <item>Output   ::= [ParameterName: Value]* {halt|return|throw} | Value</item>
///   <item>Value    ::= true | false | null | notnull | canbenull</item>
/// </list>
/// If method has single input parameter, it's name could be omitted.<br/>
/// Using <code>halt</code> (or <code>void</code>/<code>nothing</code>, which is the same)
/// for method output means that the methods doesn't return normally.<br/>
/// <code>canbenull</code> annotation is only applicable for output parameters.<br/>
/// You can use multiple [ContractAnnotation] for each FDT row,
/// or use single attribute with rows separated by semicolon.<br/>
/// </syntax>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class ContractAnnotationAttribute : Attribute
{

  /// <summary>
  /// <param name="contract">Function definition table syntax</param>
  /// </summary>
  public ContractAnnotationAttribute([NotNull] string contract) : this(contract, false) { }

  /// <summary>
  /// <param name="contract">Function definition table syntax</param>
  /// <param name="forceFullStates">Whether full state renew is required</param>
  /// </summary>
  public ContractAnnotationAttribute([NotNull] string contract, bool forceFullStates) {
    // A contract row follows the syntax above, for example "s:null => true". Several rows can be
    // joined with semicolons or given as separate attributes, because AllowMultiple is set.
    this.Contract = contract;
    // The one-argument constructor passes false here.
    this.ForceFullStates = forceFullStates;
  }


  /// <summary>
  /// Function definition table
  /// </summary>
  [NotNull]
  public string Contract { get; private set; }

  /// <summary>
  /// Whether full state renew is required
  /// </summary>
  public bool ForceFullStates { get; private set; }


} // class ContractAnnotationAttribute

/// <summary>
/// Marks an element whose value can never be null.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
public sealed class NotNullAttribute : Attribute { }

} // namespace IntrusionUserAddin.Annotations
