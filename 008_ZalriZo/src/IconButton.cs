// The image buttons of the offset panel and the item list dialog are C1Input's C1Button.
global using IconButton = C1.Win.C1Input.C1Button;
