using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Inspector;

[ExecuteInEditMode]
[AdvancedInspector]
public class VariableBehaviour : MonoBehaviour
{
    /// <summary>
    /// Binded variable container
    /// </summary>
    [SerializeField] private Variable.VariableContainer container = null;
    public Variable.VariableContainer Container
    {
        get
        {
            return this.container;
        }
        set
        {
            // The old container lets go of this handler, so it no longer drives this component.
            if (this.container != null)
                this.container.OnValueChanged -= UpdateBinding;
            this.container = value;
            this.container.OnValueChanged += UpdateBinding;

            // Pushes the new container's value into the bound member right away.
            this.UpdateBinding();
        }
    }

    /// <summary>
    /// Variable type
    /// </summary>
    [Inspect]
    public Variable.VariableType Type
    {
        get
        {
            return this.container.type;
        }

        set
        {
            this.container.type = value;
        }
    }
    
    /// <summary>
    /// Variable data. RuntimeResolve means Inspector won't
    /// create UI for it, since we load the field at run-time.
    /// </summary>
    [Inspect]
    [RuntimeResolve]
    public object Value
    {
        get
        {
            return this.container.Value;
        }

        set
        {
            this.container.Value = value;
        }
    }
    
    /// <summary>
    /// GameObject to bind property (script or component)
    /// </summary>
    [Inspect]
    public GameObject gameObjectBinding = null;

    /// <summary>
    /// Component, like a custom script or a Unity's Transform, to bind property
    /// </summary>
    [Restrict("RestrictComponent")] // see method below
    [Inspect]
    [ReadOnly("IsComponentReadOnly")] // see method below
    public Component componentBinding = null;

    /// <summary>
    /// Property to bind
    /// </summary>
    [SerializeField] private String propertyBinding = " ";
    /// <summary>
    /// Restrict limits the inspector to names from RestrictProperty; changing the name rebinds at
    /// once.
    /// </summary>
    [Restrict("RestrictProperty")] // see method below
    [Inspect]
    [ReadOnly("IsPropertyReadOnly")] // see method below
    public String PropertyBinding
    {
        get
        {
            return propertyBinding;
        }
        
        set
        {
            // Skipping equal names avoids rebinding.
            if (propertyBinding != value)
            {
                propertyBinding = value;

                Bind();
            }
        }
    }

    /// <summary>
    /// Returns true if the Component field is readonly (when
    /// the GameObject is null)
    /// </summary>
    public bool IsComponentReadOnly()
    {
        return this.gameObjectBinding == null;
    }
    
    /// <summary>
    /// Returns the possible Component options for the Component
    /// field. It happens only if the field is [Restrict("RestrictComponent")]
    /// </summary>
    public System.Collections.IList RestrictComponent()
    {
        List<object> list = new List<object>();

        if (this.gameObjectBinding == null)
            return list;

        // adds the null option    
        list.Add(null);

        // adds all components from the GameObject
        list.AddRange(this.gameObjectBinding.GetComponents<Component>());

        return list;
    }

    /// <summary>
    /// Returns true if the Property binding is readonly (when
    /// the GameObject is null)
    /// </summary>
    public bool IsPropertyReadOnly()
    {
        return this.gameObjectBinding == null;
    }
    
    /// <summary>
    /// Returns the list of binding options for the Property field.
    /// It happens only if the field is [Restrict("RestrictProperty")]
    /// </summary>
    public System.Collections.IList RestrictProperty()
    {
        List<object> list = new List<object>();

        if (this.gameObjectBinding == null || this.componentBinding == null)
            return list;
                
        // A single space stands for no binding; Bind compares against the same " " string.
        list.Add(" "); // adds the null option

        // Only public instance members with a setter and an exact type match to the variable type
        // are offered, since the value is assigned without conversion.
        foreach (PropertyInfo info in componentBinding.GetType().GetProperties((BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy)))
        {
            // checks if property has a setter
            if (!info.CanWrite)
                continue;

            // skips obsoletes
            if (info.GetCustomAttributes(typeof(ObsoleteAttribute), true).Length > 0)
                continue;

            // evaluate variable type and checks if current property has same type            
            switch (this.container.type)
            {
            case Variable.VariableType.Boolean:
                if (info.PropertyType == typeof(Boolean)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Integer:
                if (info.PropertyType == typeof(Int32)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Float:
                if (info.PropertyType == typeof(Single)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.String:
                if (info.PropertyType == typeof(System.String)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Vector2:
                if (info.PropertyType == typeof(Vector2)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Vector3:
                if (info.PropertyType == typeof(Vector3)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Vector4:
                if (info.PropertyType == typeof(Vector4)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Color:
                if (info.PropertyType == typeof(Color)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Rect:
                if (info.PropertyType == typeof(Rect)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Bounds:
                if (info.PropertyType == typeof(Bounds)) { list.Add(info.Name); }
                break;
            }
        }

        // Public fields are offered after properties; Bind looks up a property first, so a
        // property wins on a shared name.
        foreach (FieldInfo info in componentBinding.GetType().GetFields((BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy)))
        {            
            // skips obsoletes
            if (info.GetCustomAttributes(typeof(ObsoleteAttribute), true).Length > 0)
                continue;

            // evaluate variable type and checks if current property has same type            
            switch (this.container.type)
            {
            case Variable.VariableType.Boolean:
                if (info.FieldType == typeof(Boolean)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Integer:
                if (info.FieldType == typeof(Int32)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Float:
                if (info.FieldType == typeof(Single)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.String:
                if (info.FieldType == typeof(System.String)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Vector2:
                if (info.FieldType == typeof(Vector2)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Vector3:
                if (info.FieldType == typeof(Vector3)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Vector4:
                if (info.FieldType == typeof(Vector4)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Color:
                if (info.FieldType == typeof(Color)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Rect:
                if (info.FieldType == typeof(Rect)) { list.Add(info.Name); }
                break;

            case Variable.VariableType.Bounds:
                if (info.FieldType == typeof(Bounds)) { list.Add(info.Name); }
                break;
            }
        }

        return list;
    }

    private void Awake()
    {
        this.Bind();
    }

    private PropertyInfo propertyInfo;
    private FieldInfo fieldInfo;
    private Component boundComponent;

    private void Bind()
    {
        // Taken off first, so however often Bind runs the container holds one handler.
        this.container.OnValueChanged -= UpdateBinding;
        this.container.OnValueChanged += UpdateBinding;

        // cleanly resets the bind
        propertyInfo = null;
        fieldInfo = null;
        boundComponent = componentBinding;

        // sanity checks
        if (this.gameObjectBinding == null)
            return;

        if (this.componentBinding == null)
            return;

        // The " " placeholder means no member was chosen, so nothing is bound.
        if (this.propertyBinding == " ")
            return;

        propertyInfo = componentBinding.GetType().GetProperty(this.propertyBinding, (BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy));
        if (propertyInfo == null)
        {
            // Fields are looked up only when no property matches that name.
            fieldInfo = componentBinding.GetType().GetField(this.propertyBinding, (BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy));
        }
    }

    /// <summary>
    /// Copies the component's value into the variable every frame, in edit mode too because of
    /// ExecuteInEditMode.
    /// </summary>
    private void Update()
    {
        // The members were looked up on the bound component's type: another component is bound anew.
        if (this.componentBinding != this.boundComponent)
            this.Bind();

        // sanity check
        if (this.propertyInfo == null && this.fieldInfo == null)
            return;

        // updates its own variable via binded runtime property
        if (this.propertyInfo != null)
        {
            // Setting container.Value here may raise OnValueChanged, which writes the same value
            // back through UpdateBinding.
            this.container.Value = this.propertyInfo.GetValue(this.componentBinding, null);
        }
        else if (this.fieldInfo != null)
        {
            this.container.Value = this.fieldInfo.GetValue(this.componentBinding);
        }
    }
    
    /// <summary>
    /// Updates the binded data when variable's value changes
    /// </summary>
    private void UpdateBinding()
    {
        if (this.componentBinding != this.boundComponent)
            this.Bind();

        // sanity check
        if (this.propertyInfo == null && this.fieldInfo == null)
            return;
        
        if (this.propertyInfo != null)
        {
            this.propertyInfo.SetValue(this.componentBinding, this.container.Value, null);
        }
        else if (this.fieldInfo != null)
        {
            this.fieldInfo.SetValue(this.componentBinding, this.container.Value);
        }
    }
    
}
