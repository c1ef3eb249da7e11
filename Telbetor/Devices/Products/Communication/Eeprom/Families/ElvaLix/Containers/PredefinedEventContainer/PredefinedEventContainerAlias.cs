// The event containers are named as PredefinedEventContainer.<Container> by files that import only
// Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers; a using directive does
// not bring a nested namespace into scope, so the name is given to the whole library here.
global using PredefinedEventContainer = Telbetor.Devices.Products.Communication.Eeprom.Families.ElvaLix.Containers.PredefinedEventContainer;
