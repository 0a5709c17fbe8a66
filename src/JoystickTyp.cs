/// <summary>
/// Sets which stick axes are read: both, horizontal only or vertical only.
/// </summary>
public enum JoystickTyp {WszystkieOsie, Poziomy, Pionowy}	//Wszystkie Osie - najbadziej standardowa obsługa Joystic-a,  poziomy i pionowy
