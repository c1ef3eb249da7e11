namespace Telbetor.Devices.Products.Communication.Eeprom.Families.MRU10x;

/// <summary>
/// The values are consecutive signal indices from 0 to 20. The Polish comments describe the
/// function of each signal.
/// </summary>
public enum ServiceSignals
{
  Opto128_1         = 0,  // Włączanie generatora napięcia pomiarowego
  Opto128_2         = 1,  // Włączanie generatora prądowego
  AutoOff           = 2,  // Samoczynne wyłączenie przyrządu
  Rozladowanie      = 3,  // Włączanie rozładowania

  Przekaznik3P4P    = 4,  // Włączanie przekaźnika 3P i 4P
  PrzekaznikRe      = 5,  // Włączanie przekaźnika pętli zwarcia do wyznaczania Re

  NIE_E             = 6,  // wejście E jest sygnałem niepotrzebnym
  U128Hz            = 7,  // Sygnał Napięcia pomiarowego o częstotliwości 128Hz

  UCalkowaniaA      = 8,  // sygnał włączenia układu całkowania dla pomiaru napięcia 'A'
  UCalkowaniaB      = 9,  // sygnał włączenia układu całkowania dla pomiaru napięcia 'B'
  UCalkowaniaC      = 10, // sygnał włączenia układu całkowania dla pomiaru napięcia 'C'

  I128Hz            = 11, // Sygnał Prądu pomiarowy o częstotliwości 128Hz

  Flyback           = 12, // Przetwornica flyback

  PCegi             = 13, // Przełączanie ilorazu przy pomiarze sygnałów cęgami

  PrzekaznikRS      = 14, // Włączanie przekaźnika wyznaczania Rs

  ICalkowaniaA      = 15, // sygnał włączenia układu całkowania dla pomiaru prądu XA
  ICalkowaniaB      = 16, // sygnał włączenia układu całkowania dla pomiaru prądu XB
  ICalkowaniaC      = 17, // sygnał włączenia układu całkowania dla pomiaru prądu XC

  ZER               = 18, // Zerowanie układu całkowania

  ZAKLI             = 19, // włączenie kompensacji prądu przy cęgach

  Beeper            = 20, // Włączenie beepera dźwiękowego
}
