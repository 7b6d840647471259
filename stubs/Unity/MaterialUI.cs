// Stand-in for the MaterialUI asset's dialog box and input field configuration.
using UnityEngine;

namespace MaterialUI
{
    public class DialogBoxConfig : Component
    {
        public void Open() => Motor.Mostrar("[dialogo aberto] " + gameObject.name);
        public void Close() => Motor.Mostrar("[dialogo fechado] " + gameObject.name);
    }

    // Fica ao lado de um InputField, que os scripts lêem com GetComponent<InputField>().
    public class InputFieldConfig : Component { }
}
