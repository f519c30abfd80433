// The type-inference helpers that the Razor compiler writes beside a compiled view: the views of
// Project (Projects.razor.g.cs) and ProjectDetail (ProjectDetail.EditProjectForm.razor.cs) call them to open the
// generic components (ValidationMessage, InputSelect, Autocomplete) with their parameters in order.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using RenbeNor.Components.Autocomplete;

namespace __Blazor.RenbeNor.Pages.Common.Project
{
    /// <summary>Opens the generic components of the project views.</summary>
    internal static class ProjectViewComponents
    {
        /// <summary>
        /// Opens a ValidationMessage for the field the expression points at. TValue is inferred
        /// from the lambda at the call, so the view never has to name the field's type. This holds
        /// for every helper here and is why all of them are generic.
        /// </summary>
        public static void ValidationMessage<TValue>(RenderTreeBuilder b, int seq, int s0, Expression<Func<TValue>> field)
        {
            // seq is the caller's sequence number for the component frame. The render tree diff
            // matches frames between renders by these numbers, so each call site must pass the
            // same values on every render.
            b.OpenComponent<ValidationMessage<TValue>>(seq);
            // For is the only parameter set. The field identifier is built from this expression,
            // so it has to be a member access such as () => model.Name.
            b.AddComponentParameter(s0, "For", field);
            // Closes the frame opened above. Each helper here opens and closes exactly one
            // component, so a caller can place calls one after another without tracking open
            // frames.
            b.CloseComponent();
        }

        /// <summary>An InputSelect; onChange (when given) goes in as the extra "onchange" attribute.</summary>
        public static void InputSelect<TValue>(RenderTreeBuilder b, int seq, int s0, object css, int? sChange, object onChange,
            int s1, TValue value, int s2, EventCallback<TValue> valueChanged, int s3, Expression<Func<TValue>> valueExpression, int s4, RenderFragment childContent)
        {
            // Opens the select frame at seq. s0 to s4 and sChange are the sequence numbers of its
            // parameters, each paired with the value argument that follows it.
            b.OpenComponent<InputSelect<TValue>>(seq);
            // class is not a declared parameter of InputSelect, so it is captured as an extra
            // attribute and reaches the rendered select element.
            b.AddComponentParameter(s0, "class", css);
            // A null sChange is the signal to leave onchange off entirely. onChange itself is not
            // checked, so a non-null sequence with a null handler still adds the parameter, with a
            // null value.
            if (sChange != null)
            {
                // Reached only when a sequence was given: Select always passes null here, while
                // SelectWithChange passes its caller's value through.
                b.AddComponentParameter(sChange.Value, "onchange", onChange);
            }

            // Value, ValueChanged and ValueExpression together make the two-way binding of the
            // select: the current value, the callback that writes a new choice back, and the
            // expression InputBase uses to find the field for validation. InputBase cannot work
            // without ValueExpression.
            b.AddComponentParameter(s1, "Value", value);
            b.AddComponentParameter(s2, "ValueChanged", valueChanged);
            b.AddComponentParameter(s3, "ValueExpression", valueExpression);
            // ChildContent carries the option elements the view renders inside the select.
            b.AddComponentParameter(s4, "ChildContent", childContent);
            b.CloseComponent();
        }

        /// <summary>An Autocomplete; a null sequence leaves its parameter out.</summary>
        public static void Autocomplete<TItem, TValue>(RenderTreeBuilder b, int seq,
            int s0, Func<string, Task<IEnumerable<TItem>>> searchMethod, int s1, bool enableDropDown, int s2, bool? showDropDownOnFocus, int s3, int minimumLength,
            int? sCss, object css, int? sAdd, Func<string, Task<TItem>> addItem, int s6, string placeholder,
            int s7, IList<TValue> values, int s8, EventCallback<IList<TValue>> valuesChanged, int s9, Expression<Func<IList<TValue>>> valuesExpression,
            int s10, RenderFragment<TValue> selectedTemplate, int? sHelp, RenderFragment helpTemplate, int? sNotFound, RenderFragment<string> notFoundTemplate,
            int s13, RenderFragment<TItem> resultTemplate)
        {
            // Opens the project's own Autocomplete with both type arguments inferred. TItem comes
            // from the search method's results and TValue from the bound list.
            b.OpenComponent<Autocomplete<TItem, TValue>>(seq);
            // SearchMethod, EnableDropDown, ShowDropDownOnFocus and MinimumLength are set on every
            // call, whichever shape is used.
            b.AddComponentParameter(s0, "SearchMethod", searchMethod);
            b.AddComponentParameter(s1, "EnableDropDown", enableDropDown);
            // showDropDownOnFocus is nullable but always added, so a null here reaches the
            // component as an explicit null rather than leaving its default in place.
            b.AddComponentParameter(s2, "ShowDropDownOnFocus", showDropDownOnFocus);
            b.AddComponentParameter(s3, "MinimumLength", minimumLength);
            // The optional parameters follow the same rule as onchange above. A null sequence
            // leaves the parameter off the component, which then keeps whatever value it already
            // had, and the paired value argument is ignored.
            if (sCss != null) b.AddComponentParameter(sCss.Value, "class", css);
            // Only the adding shapes set this; the picking shapes pass null for both sAdd and
            // addItem.
            if (sAdd != null) b.AddComponentParameter(sAdd.Value, "AddItemOnEmptyResultMethod", addItem);
            b.AddComponentParameter(s6, "Placeholder", placeholder);
            // Values, ValuesChanged and ValuesExpression bind a list the same way the InputSelect
            // trio binds a single value, but over IList<TValue>.
            b.AddComponentParameter(s7, "Values", values);
            b.AddComponentParameter(s8, "ValuesChanged", valuesChanged);
            b.AddComponentParameter(s9, "ValuesExpression", valuesExpression);
            // SelectedTemplate renders a TValue while ResultTemplate renders a TItem, so the
            // view's templates must agree with the two inferred type arguments.
            b.AddComponentParameter(s10, "SelectedTemplate", selectedTemplate);
            // Every caller shown passes both help and not-found sequences or neither, so these two
            // templates are always present or absent together.
            if (sHelp != null) b.AddComponentParameter(sHelp.Value, "HelpTemplate", helpTemplate);
            if (sNotFound != null) b.AddComponentParameter(sNotFound.Value, "NotFoundTemplate", notFoundTemplate);
            b.AddComponentParameter(s13, "ResultTemplate", resultTemplate);
            b.CloseComponent();
        }

        // The three shapes the views use: the select with an extra onchange, and the autocomplete
        // with a class and an add method, with a class only, or with an add method only.
        public static void Select<T>(RenderTreeBuilder b, int seq, int s0, object css, int s1, T v, int s2, EventCallback<T> c, int s3, Expression<Func<T>> e, int s4, RenderFragment f) =>
            InputSelect(b, seq, s0, css, null, null, s1, v, s2, c, s3, e, s4, f);

        /// <summary>
        /// Passes sc through unchanged, so a caller that gives a null sequence gets the same result
        /// as Select.
        /// </summary>
        public static void SelectWithChange<T>(RenderTreeBuilder b, int seq, int s0, object css, int? sc, object change, int s1, T v, int s2, EventCallback<T> c, int s3, Expression<Func<T>> e, int s4, RenderFragment f) =>
            InputSelect(b, seq, s0, css, sc, change, s1, v, s2, c, s3, e, s4, f);

        /// <summary>
        /// Sets all four optional parameters: class, add method, help template and not-found
        /// template. The sequence arguments keep the slot names of Autocomplete (s4 class, s5 add
        /// method, s11 help, s12 not found), which makes it visible what each of the shorter shapes
        /// drops.
        /// </summary>
        public static void AddingWithClass<TItem, TValue>(RenderTreeBuilder b, int seq, int s0, Func<string, Task<IEnumerable<TItem>>> search, int s1, bool drop, int s2, bool? focus, int s3, int min,
            int s4, object css, int s5, Func<string, Task<TItem>> add, int s6, string placeholder, int s7, IList<TValue> values, int s8, EventCallback<IList<TValue>> changed, int s9, Expression<Func<IList<TValue>>> expr,
            int s10, RenderFragment<TValue> selected, int s11, RenderFragment help, int s12, RenderFragment<string> notFound, int s13, RenderFragment<TItem> result) =>
            Autocomplete(b, seq, s0, search, s1, drop, s2, focus, s3, min, s4, css, s5, add, s6, placeholder, s7, values, s8, changed, s9, expr, s10, selected, s11, help, s12, notFound, s13, result);

        /// <summary>
        /// Drops s5 and the add method. Autocomplete receives null for both, so
        /// AddItemOnEmptyResultMethod is never set by this shape.
        /// </summary>
        public static void PickingWithClass<TItem, TValue>(RenderTreeBuilder b, int seq, int s0, Func<string, Task<IEnumerable<TItem>>> search, int s1, bool drop, int s2, bool? focus, int s3, int min,
            int s4, object css, int s6, string placeholder, int s7, IList<TValue> values, int s8, EventCallback<IList<TValue>> changed, int s9, Expression<Func<IList<TValue>>> expr,
            int s10, RenderFragment<TValue> selected, int s11, RenderFragment help, int s12, RenderFragment<string> notFound, int s13, RenderFragment<TItem> result) =>
            Autocomplete(b, seq, s0, search, s1, drop, s2, focus, s3, min, s4, css, null, null, s6, placeholder, s7, values, s8, changed, s9, expr, s10, selected, s11, help, s12, notFound, s13, result);

        /// <summary>
        /// Drops s4 and the class. Autocomplete receives null for both, so no class parameter is
        /// set; everything else matches AddingWithClass.
        /// </summary>
        public static void AddingWithoutClass<TItem, TValue>(RenderTreeBuilder b, int seq, int s0, Func<string, Task<IEnumerable<TItem>>> search, int s1, bool drop, int s2, bool? focus, int s3, int min,
            int s5, Func<string, Task<TItem>> add, int s6, string placeholder, int s7, IList<TValue> values, int s8, EventCallback<IList<TValue>> changed, int s9, Expression<Func<IList<TValue>>> expr,
            int s10, RenderFragment<TValue> selected, int s11, RenderFragment help, int s12, RenderFragment<string> notFound, int s13, RenderFragment<TItem> result) =>
            Autocomplete(b, seq, s0, search, s1, drop, s2, focus, s3, min, null, null, s5, add, s6, placeholder, s7, values, s8, changed, s9, expr, s10, selected, s11, help, s12, notFound, s13, result);
    }
}

namespace __Blazor.RenbeNor.Pages.Common.Project.Project
{
    using static global::__Blazor.RenbeNor.Pages.Common.Project.ProjectViewComponents;

    /// <summary>The helpers Projects.razor.g.cs (the view of Project) calls, by their numbers.</summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Each numbered helper stands for one place in the Project view where a generic component
        /// opens, and the view calls it by its exact name. Renaming or renumbering one has to be
        /// matched at its call site. Across the three kinds in this class, the numbers 0 to 36 are
        /// each used exactly once, which is why each kind's list has gaps. Every ValidationMessage
        /// helper forwards its arguments unchanged.
        /// </summary>
        public static void CreateValidationMessage_0<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_2<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_4<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_6<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_8<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        /// <summary>
        /// Numbers 8, 9 and 10 are all validation messages, and so are 16 to 18 and 26 to 29 below.
        /// Consecutive numbers do not imply different component kinds.
        /// </summary>
        public static void CreateValidationMessage_9<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_10<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_12<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_16<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_17<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_18<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_20<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_22<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_24<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_26<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_27<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_28<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_29<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_31<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_35<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_36<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);

        /// <summary>
        /// Plain selects without an extra onchange. Each forwards to Select, which passes a null
        /// change sequence, so none of these can produce an onchange attribute.
        /// </summary>
        public static void CreateInputSelect_1<T>(RenderTreeBuilder b, int q, int s0, object c, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => Select(b, q, s0, c, s1, v, s2, vc, s3, e, s4, f);
        public static void CreateInputSelect_3<T>(RenderTreeBuilder b, int q, int s0, object c, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => Select(b, q, s0, c, s1, v, s2, vc, s3, e, s4, f);
        public static void CreateInputSelect_5<T>(RenderTreeBuilder b, int q, int s0, object c, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => Select(b, q, s0, c, s1, v, s2, vc, s3, e, s4, f);
        public static void CreateInputSelect_7<T>(RenderTreeBuilder b, int q, int s0, object c, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => Select(b, q, s0, c, s1, v, s2, vc, s3, e, s4, f);
        public static void CreateInputSelect_19<T>(RenderTreeBuilder b, int q, int s0, object c, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => Select(b, q, s0, c, s1, v, s2, vc, s3, e, s4, f);
        public static void CreateInputSelect_21<T>(RenderTreeBuilder b, int q, int s0, object c, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => Select(b, q, s0, c, s1, v, s2, vc, s3, e, s4, f);
        public static void CreateInputSelect_23<T>(RenderTreeBuilder b, int q, int s0, object c, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => Select(b, q, s0, c, s1, v, s2, vc, s3, e, s4, f);
        public static void CreateInputSelect_25<T>(RenderTreeBuilder b, int q, int s0, object c, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => Select(b, q, s0, c, s1, v, s2, vc, s3, e, s4, f);
        /// <summary>
        /// Of the selects in this view, only _11 and _30 accept a change sequence and handler; they
        /// go through SelectWithChange and get onchange only when sc is not null.
        /// </summary>
        public static void CreateInputSelect_11<T>(RenderTreeBuilder b, int q, int s0, object c, int? sc, object ch, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => SelectWithChange(b, q, s0, c, sc, ch, s1, v, s2, vc, s3, e, s4, f);
        public static void CreateInputSelect_30<T>(RenderTreeBuilder b, int q, int s0, object c, int? sc, object ch, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => SelectWithChange(b, q, s0, c, sc, ch, s1, v, s2, vc, s3, e, s4, f);

        /// <summary>
        /// _13, _14 and _33 use the full adding shape: class, add method, help and not-found
        /// templates. Their signatures are identical; they differ only in the call site each
        /// serves.
        /// </summary>
        public static void CreateAutocomplete_13<TItem, TValue>(RenderTreeBuilder b, int q, int s0, Func<string, Task<IEnumerable<TItem>>> search, int s1, bool drop, int s2, bool? focus, int s3, int min,
            int s4, object css, int s5, Func<string, Task<TItem>> add, int s6, string ph, int s7, IList<TValue> v, int s8, EventCallback<IList<TValue>> vc, int s9, Expression<Func<IList<TValue>>> e,
            int s10, RenderFragment<TValue> sel, int s11, RenderFragment help, int s12, RenderFragment<string> nf, int s13, RenderFragment<TItem> res) =>
            AddingWithClass(b, q, s0, search, s1, drop, s2, focus, s3, min, s4, css, s5, add, s6, ph, s7, v, s8, vc, s9, e, s10, sel, s11, help, s12, nf, s13, res);

        /// <summary>
        /// Identical to _13; it is kept as a separate method only because its number names a
        /// different call site.
        /// </summary>
        public static void CreateAutocomplete_14<TItem, TValue>(RenderTreeBuilder b, int q, int s0, Func<string, Task<IEnumerable<TItem>>> search, int s1, bool drop, int s2, bool? focus, int s3, int min,
            int s4, object css, int s5, Func<string, Task<TItem>> add, int s6, string ph, int s7, IList<TValue> v, int s8, EventCallback<IList<TValue>> vc, int s9, Expression<Func<IList<TValue>>> e,
            int s10, RenderFragment<TValue> sel, int s11, RenderFragment help, int s12, RenderFragment<string> nf, int s13, RenderFragment<TItem> res) =>
            AddingWithClass(b, q, s0, search, s1, drop, s2, focus, s3, min, s4, css, s5, add, s6, ph, s7, v, s8, vc, s9, e, s10, sel, s11, help, s12, nf, s13, res);

        /// <summary>
        /// The third full adding autocomplete; unlike _34 further down, it passes help and
        /// not-found templates as well as an add method.
        /// </summary>
        public static void CreateAutocomplete_33<TItem, TValue>(RenderTreeBuilder b, int q, int s0, Func<string, Task<IEnumerable<TItem>>> search, int s1, bool drop, int s2, bool? focus, int s3, int min,
            int s4, object css, int s5, Func<string, Task<TItem>> add, int s6, string ph, int s7, IList<TValue> v, int s8, EventCallback<IList<TValue>> vc, int s9, Expression<Func<IList<TValue>>> e,
            int s10, RenderFragment<TValue> sel, int s11, RenderFragment help, int s12, RenderFragment<string> nf, int s13, RenderFragment<TItem> res) =>
            AddingWithClass(b, q, s0, search, s1, drop, s2, focus, s3, min, s4, css, s5, add, s6, ph, s7, v, s8, vc, s9, e, s10, sel, s11, help, s12, nf, s13, res);

        /// <summary>
        /// _15 is the picking shape: it has a class but no add method, so its parameter list has no
        /// s5 pair and jumps from s4 to s6.
        /// </summary>
        public static void CreateAutocomplete_15<TItem, TValue>(RenderTreeBuilder b, int q, int s0, Func<string, Task<IEnumerable<TItem>>> search, int s1, bool drop, int s2, bool? focus, int s3, int min,
            int s4, object css, int s6, string ph, int s7, IList<TValue> v, int s8, EventCallback<IList<TValue>> vc, int s9, Expression<Func<IList<TValue>>> e,
            int s10, RenderFragment<TValue> sel, int s11, RenderFragment help, int s12, RenderFragment<string> nf, int s13, RenderFragment<TItem> res) =>
            PickingWithClass(b, q, s0, search, s1, drop, s2, focus, s3, min, s4, css, s6, ph, s7, v, s8, vc, s9, e, s10, sel, s11, help, s12, nf, s13, res);

        /// <summary>The edit form's member picker: a class, no add method, no help or not-found template.</summary>
        public static void CreateAutocomplete_34<TItem, TValue>(RenderTreeBuilder b, int q, int s0, Func<string, Task<IEnumerable<TItem>>> search, int s1, bool drop, int s2, bool? focus, int s3, int min,
            int s4, object css, int s6, string ph, int s7, IList<TValue> v, int s8, EventCallback<IList<TValue>> vc, int s9, Expression<Func<IList<TValue>>> e,
            int s10, RenderFragment<TValue> sel, int s13, RenderFragment<TItem> res) =>
            Autocomplete(b, q, s0, search, s1, drop, s2, focus, s3, min, s4, css, null, null, s6, ph, s7, v, s8, vc, s9, e, s10, sel, null, null, null, null, s13, res);

        /// <summary>
        /// _32 is the only autocomplete in this view with no class. The ProjectDetail helper of the
        /// same name does set one, because each view numbers its own call sites.
        /// </summary>
        public static void CreateAutocomplete_32<TItem, TValue>(RenderTreeBuilder b, int q, int s0, Func<string, Task<IEnumerable<TItem>>> search, int s1, bool drop, int s2, bool? focus, int s3, int min,
            int s5, Func<string, Task<TItem>> add, int s6, string ph, int s7, IList<TValue> v, int s8, EventCallback<IList<TValue>> vc, int s9, Expression<Func<IList<TValue>>> e,
            int s10, RenderFragment<TValue> sel, int s11, RenderFragment help, int s12, RenderFragment<string> nf, int s13, RenderFragment<TItem> res) =>
            AddingWithoutClass(b, q, s0, search, s1, drop, s2, focus, s3, min, s5, add, s6, ph, s7, v, s8, vc, s9, e, s10, sel, s11, help, s12, nf, s13, res);
    }
}

namespace __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail
{
    using static global::__Blazor.RenbeNor.Pages.Common.Project.ProjectViewComponents;

    /// <summary>The helpers the edit form of ProjectDetail (ProjectDetail.EditProjectForm.razor.cs) calls, by their numbers.</summary>
    internal static class TypeInference
    {
        /// <summary>
        /// The ProjectDetail edit form has its own numbering: across the three kinds, 19 to 37 are
        /// each used exactly once. These helpers live in a separate namespace, so names equal to
        /// those of the Project helpers do not clash. They also need not share a signature or shape
        /// with their namesakes.
        /// </summary>
        public static void CreateValidationMessage_19<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_20<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_22<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_24<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_26<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        /// <summary>
        /// Numbers 26 to 29 are consecutive validation messages here, just as in the Project view;
        /// the numbers match only because both views open their components in the same order up to
        /// this point.
        /// </summary>
        public static void CreateValidationMessage_27<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_28<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_29<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_31<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_33<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_36<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);
        public static void CreateValidationMessage_37<T>(RenderTreeBuilder b, int q, int s, Expression<Func<T>> e) => ValidationMessage(b, q, s, e);

        /// <summary>
        /// Selects 21, 23 and 25 go through Select, so none of them carries onchange.
        /// </summary>
        public static void CreateInputSelect_21<T>(RenderTreeBuilder b, int q, int s0, object c, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => Select(b, q, s0, c, s1, v, s2, vc, s3, e, s4, f);
        public static void CreateInputSelect_23<T>(RenderTreeBuilder b, int q, int s0, object c, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => Select(b, q, s0, c, s1, v, s2, vc, s3, e, s4, f);
        public static void CreateInputSelect_25<T>(RenderTreeBuilder b, int q, int s0, object c, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => Select(b, q, s0, c, s1, v, s2, vc, s3, e, s4, f);
        /// <summary>
        /// _30 is the edit form's only select that may carry onchange, and it does so only when sc
        /// is not null.
        /// </summary>
        public static void CreateInputSelect_30<T>(RenderTreeBuilder b, int q, int s0, object c, int? sc, object ch, int s1, T v, int s2, EventCallback<T> vc, int s3, Expression<Func<T>> e, int s4, RenderFragment f) => SelectWithChange(b, q, s0, c, sc, ch, s1, v, s2, vc, s3, e, s4, f);

        /// <summary>
        /// _32 here uses the full adding shape with a class, unlike the Project helper _32, which
        /// has no class and no s4 pair.
        /// </summary>
        public static void CreateAutocomplete_32<TItem, TValue>(RenderTreeBuilder b, int q, int s0, Func<string, Task<IEnumerable<TItem>>> search, int s1, bool drop, int s2, bool? focus, int s3, int min,
            int s4, object css, int s5, Func<string, Task<TItem>> add, int s6, string ph, int s7, IList<TValue> v, int s8, EventCallback<IList<TValue>> vc, int s9, Expression<Func<IList<TValue>>> e,
            int s10, RenderFragment<TValue> sel, int s11, RenderFragment help, int s12, RenderFragment<string> nf, int s13, RenderFragment<TItem> res) =>
            AddingWithClass(b, q, s0, search, s1, drop, s2, focus, s3, min, s4, css, s5, add, s6, ph, s7, v, s8, vc, s9, e, s10, sel, s11, help, s12, nf, s13, res);

        /// <summary>
        /// _34 here is an adding autocomplete with a class and both templates. The Project helper
        /// _34 is a member picker without an add method or templates, so the two share a name but
        /// take different argument lists.
        /// </summary>
        public static void CreateAutocomplete_34<TItem, TValue>(RenderTreeBuilder b, int q, int s0, Func<string, Task<IEnumerable<TItem>>> search, int s1, bool drop, int s2, bool? focus, int s3, int min,
            int s4, object css, int s5, Func<string, Task<TItem>> add, int s6, string ph, int s7, IList<TValue> v, int s8, EventCallback<IList<TValue>> vc, int s9, Expression<Func<IList<TValue>>> e,
            int s10, RenderFragment<TValue> sel, int s11, RenderFragment help, int s12, RenderFragment<string> nf, int s13, RenderFragment<TItem> res) =>
            AddingWithClass(b, q, s0, search, s1, drop, s2, focus, s3, min, s4, css, s5, add, s6, ph, s7, v, s8, vc, s9, e, s10, sel, s11, help, s12, nf, s13, res);

        /// <summary>The member picker: no class, no add method, no help or not-found template.</summary>
        public static void CreateAutocomplete_35<TItem, TValue>(RenderTreeBuilder b, int q, int s0, Func<string, Task<IEnumerable<TItem>>> search, int s1, bool drop, int s2, bool? focus, int s3, int min,
            int s6, string ph, int s7, IList<TValue> v, int s8, EventCallback<IList<TValue>> vc, int s9, Expression<Func<IList<TValue>>> e, int s10, RenderFragment<TValue> sel, int s13, RenderFragment<TItem> res) =>
            Autocomplete(b, q, s0, search, s1, drop, s2, focus, s3, min, null, null, null, null, s6, ph, s7, v, s8, vc, s9, e, s10, sel, null, null, null, null, s13, res);
    }
}
