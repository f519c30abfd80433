using System.ComponentModel;
using System.Reflection;

namespace RenbeNor.Domain.Common
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The values of an enum as list items, in declaration order, each shown and matched by its
        /// text: the [Description] when it has one, else its name.
        /// </summary>
        public static List<ListItemModel> ToList<TEnum>() where TEnum : struct, Enum
        {
            return Enum.GetValues<TEnum>()
                .Select(value =>
                {
                    string name = value.ToString();
                    string text = typeof(TEnum).GetField(name)?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? name;
                    return new ListItemModel(text, text);
                })
                .ToList();
        }
    }
}
