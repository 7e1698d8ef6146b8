/// <summary>
/// Three difficulty levels, facil to dificil, with underlying values 0, 1 and 2.
/// </summary>
public enum Dificuldade{
	facil,
	medio,
	dificil
}
