/// <summary>
/// Holds an id_seccion integer together with a contenido string, and is copied by value because it
/// is a struct.
/// </summary>
public struct Elemento
{
    public int id_seccion;
    public string contenido;
}
